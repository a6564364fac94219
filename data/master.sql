CREATE TABLE mst_cat (id INTEGER PRIMARY KEY, name TEXT, name_en TEXT, image_id INTEGER, pattern_id INTEGER,
 need_stroke INTEGER, need_eat INTEGER, skill_id INTEGER, skill_score_id INTEGER, skill_value INTEGER, stage_no INTEGER,
 condition_patterns1 INTEGER, condition_patterns1_value INTEGER, condition_patterns2 INTEGER, condition_patterns2_value INTEGER,
 condition_patterns3 INTEGER, condition_patterns3_value INTEGER, description TEXT, description_en TEXT);
CREATE TABLE mst_level (id INTEGER PRIMARY KEY, star INTEGER, item_type INTEGER, item_num INTEGER);
CREATE TABLE mst_skill (id INTEGER PRIMARY KEY, type INTEGER, change INTEGER, block INTEGER, power INTEGER, time INTEGER,
 description TEXT, description_en TEXT);
CREATE TABLE mst_mix (id INTEGER PRIMARY KEY, probability1 INTEGER, probability2 INTEGER, probability3 INTEGER,
 probability4 INTEGER, probability5 INTEGER, born_id1 INTEGER, born_id2 INTEGER, born_id3 INTEGER, born_id4 INTEGER, born_id5 INTEGER);
CREATE TABLE mst_stage_coin (id INTEGER PRIMARY KEY, star1 INTEGER, star2 INTEGER, star3 INTEGER);
CREATE TABLE mst_training (id INTEGER PRIMARY KEY, exp INTEGER, stamina INTEGER, item_type INTEGER, item_num INTEGER);
CREATE TABLE mst_collection (id INTEGER PRIMARY KEY, condition INTEGER, condition_value INTEGER, description TEXT, description_en TEXT);
INSERT INTO mst_cat VALUES
 (1, 'ゴールデン', 'Golden', 1, 1, 30, 10, 1, 1, 10, -4, 0, 0, 0, 0, 0, 0, '最初のハムスター', 'Your first hamster'),
 (2, 'ジャンガリアン', 'Djungarian', 2, 1, 50, 20, 1, 1, 10, 3, 1, 3, 0, 0, 0, 0, 'ステージ3で会える', 'Meet it at stage 3'),
 (3, 'ロボロフスキー', 'Roborovski', 3, 1, 80, 30, 2, 1, 20, 6, 1, 6, 0, 0, 0, 0, 'ステージ6で会える', 'Meet it at stage 6'),
 (4, 'キャンベル', 'Campbell', 4, 1, 80, 30, 2, 1, 20, -2, 0, 0, 0, 0, 0, 0, 'ショップで会える', 'Meet it in the shop'),
 (25, 'クッキー', 'Cookie', 25, 1, 100, 40, 1, 1, 30, -1, 0, 0, 0, 0, 0, 0, '5種類集めた報酬', 'Reward for 5 types'),
 (26, 'ドーナツ', 'Donut', 26, 1, 100, 40, 1, 1, 30, -1, 0, 0, 0, 0, 0, 0, '10種類集めた報酬', 'Reward for 10 types'),
 (27, 'ケーキ', 'Cake', 27, 1, 100, 40, 2, 1, 30, -1, 0, 0, 0, 0, 0, 0, '20種類集めた報酬', 'Reward for 20 types');
INSERT INTO mst_level VALUES (1, 1, 2, 10), (2, 2, 1, 1);
INSERT INTO mst_skill VALUES (1, 1, 0, 1, 5, 10, 'ランダムにブロックを消す', 'Clears random blocks'),
 (2, 3, 0, 1, 10, 10, 'スコアアップ', 'Score up');
INSERT INTO mst_mix VALUES (1, 50, 30, 20, 0, 0, 1, 2, 3, 0, 0);
INSERT INTO mst_stage_coin VALUES (1, 10, 20, 30), (2, 15, 30, 45);
INSERT INTO mst_training VALUES (1, 10, 5, 2, 10), (2, 30, 6, 1, 1), (3, 60, 7, 2, 30), (4, 100, 8, 1, 2), (5, 150, 10, 1, 3), (6, 150, 10, 0, 0);
INSERT INTO mst_collection VALUES
 (1, 0, 10, 'なでる10回', 'Stroke 10 times'), (2, 0, 50, 'なでる50回', 'Stroke 50 times'),
 (3, 0, 100, 'なでる100回', 'Stroke 100 times'), (4, 0, 200, 'なでる200回', 'Stroke 200 times'),
 (5, 1, 5, 'ごはん5回', 'Feed 5 times'), (6, 1, 20, 'ごはん20回', 'Feed 20 times'),
 (7, 1, 50, 'ごはん50回', 'Feed 50 times'), (8, 1, 100, 'ごはん100回', 'Feed 100 times'),
 (9, 0, 300, 'なでる300回', 'Stroke 300 times'), (10, 0, 500, 'なでる500回', 'Stroke 500 times'),
 (11, 0, 800, 'なでる800回', 'Stroke 800 times'), (12, 0, 1000, 'なでる1000回', 'Stroke 1000 times'),
 (13, 1, 150, 'ごはん150回', 'Feed 150 times'), (14, 1, 200, 'ごはん200回', 'Feed 200 times'),
 (15, 1, 300, 'ごはん300回', 'Feed 300 times'), (16, 1, 500, 'ごはん500回', 'Feed 500 times'),
 (17, 0, 1500, 'なでる1500回', 'Stroke 1500 times'), (18, 0, 2000, 'なでる2000回', 'Stroke 2000 times'),
 (19, 1, 700, 'ごはん700回', 'Feed 700 times'), (20, 1, 1000, 'ごはん1000回', 'Feed 1000 times');

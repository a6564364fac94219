CREATE TABLE Tbl_Stage (Game_Mode INTEGER, Stage_Id INTEGER, Stage_Data INTEGER);
CREATE TABLE Tbl_Data_Int (Id INTEGER PRIMARY KEY, Data INTEGER);
CREATE TABLE Tbl_Data_Str (Id INTEGER PRIMARY KEY, Data TEXT);
CREATE TABLE Tbl_Score (Score INTEGER, Name TEXT, Country TEXT, Date TEXT);
CREATE TABLE Tbl_User_Collection (Id INTEGER PRIMARY KEY, Data INTEGER);
CREATE TABLE Tbl_User_Item (id INTEGER PRIMARY KEY AUTOINCREMENT, category INTEGER, item_id INTEGER,
 state01 INTEGER DEFAULT 0, state02 INTEGER DEFAULT 0, state03 INTEGER DEFAULT 0, state04 INTEGER DEFAULT 0,
 state05 INTEGER DEFAULT 0, state06 INTEGER DEFAULT 0, state07 INTEGER DEFAULT 0, state08 INTEGER DEFAULT 0,
 state09 INTEGER DEFAULT 0, state10 INTEGER DEFAULT 0, use_flag INTEGER DEFAULT -1, name TEXT DEFAULT '',
 x INTEGER DEFAULT 0, y INTEGER DEFAULT 0, f INTEGER DEFAULT 0);
CREATE VIEW Tbl_Data AS SELECT Id, Data FROM Tbl_Data_Int;
INSERT INTO Tbl_Data_Int VALUES (1, 5), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0), (7, 0), (8, 0), (9, 0), (10, 0),
 (11, 0), (12, 1500), (13, 0), (14, 0), (15, 3), (16, 0), (17, 0);
INSERT INTO Tbl_Data_Str VALUES (1, '');
INSERT INTO Tbl_User_Collection VALUES (1, 0), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0), (7, 0), (8, 0), (9, 0), (10, 0),
 (11, 0), (12, 0), (13, 0), (14, 0), (15, 0), (16, 0), (17, 0), (18, 0), (19, 0), (20, 0);
INSERT INTO Tbl_User_Item (category, item_id, state03, state04, state05, use_flag) VALUES
 (1, 1, 0, 100, 0, -1), (2, 1, 0, 0, 1, 0), (3, 1, 0, 0, 0, -1), (4, 1, 0, 0, 1, 0), (5, 1, 0, 0, 1, 0),
 (7, 1, 0, 0, 1, 0), (8, 1, 0, 0, 1, 0), (9, 1, 0, 0, 1, 0);

CREATE TABLE tbl_device_id (id INTEGER PRIMARY KEY, device_id TEXT);

-- The menu's accounts, news and leaderboard tables. Loaded by scripts/db.sh.
CREATE TABLE IF NOT EXISTS accounts (
	username VARCHAR(64) NOT NULL PRIMARY KEY,
	password_hash CHAR(64) NOT NULL,
	email VARCHAR(128) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS scores (
	id INT AUTO_INCREMENT PRIMARY KEY,
	username VARCHAR(64) NOT NULL,
	level INT NOT NULL,
	time FLOAT NOT NULL,
	total_rolled FLOAT NOT NULL,
	avg_speed FLOAT NOT NULL
);

CREATE TABLE IF NOT EXISTS news (
	id INT AUTO_INCREMENT PRIMARY KEY,
	title VARCHAR(128) NOT NULL,
	text TEXT NOT NULL,
	date DATETIME NOT NULL
);

INSERT INTO news (id, title, text, date) VALUES (1, 'Welcome', 'Leaderboards are open.', '2026-12-01 12:00:00')
	ON DUPLICATE KEY UPDATE id = id;

INSERT INTO scores (id, username, level, time, total_rolled, avg_speed) VALUES
	(1, 'sample_a', 1, 10.75, 96.5, 8.98),
	(2, 'sample_b', 1, 12.40, 88.0, 7.10),
	(3, 'sample_c', 1, 15.20, 120.3, 7.91)
	ON DUPLICATE KEY UPDATE id = id;

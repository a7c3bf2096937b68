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

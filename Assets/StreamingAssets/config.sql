CREATE TABLE `settings` (
	`language` TEXT NOT NULL DEFAULT 'None',
	`musicOn` INTEGER NOT NULL DEFAULT 1,
	`soundsOn` INTEGER NOT NULL DEFAULT 1,
	`gamesAutoSign` INTEGER NOT NULL DEFAULT 0
);
INSERT INTO `settings` (`language`, `musicOn`, `soundsOn`, `gamesAutoSign`) VALUES ('None', 1, 1, 0);

CREATE TABLE `settings` (
	`language` TEXT NOT NULL DEFAULT 'None',
	`musicOn` INTEGER NOT NULL DEFAULT 1,
	`soundsOn` INTEGER NOT NULL DEFAULT 1,
	`gamesAutoSign` INTEGER NOT NULL DEFAULT 0
);
INSERT INTO `settings` (`language`, `musicOn`, `soundsOn`, `gamesAutoSign`) VALUES ('None', 1, 1, 0);
CREATE TABLE `inittblname` (
	`prefabsLocation` TEXT,
	`itemsLocation` TEXT,
	`characterLocationNPC` TEXT,
	`characterLocationPlayer` TEXT,
	`lightSuffix` TEXT,
	`npcSuffix` TEXT,
	`playerSuffix` TEXT,
	`bombExplosionDuration` TEXT,
	`bombDetonationTime` TEXT,
	`precreatedBombsCount` TEXT,
	`precreatedExplosionsCount` TEXT,
	`levelWidth` TEXT,
	`levelHeight` TEXT,
	`timeAfterDeadCharactersDisappear` TEXT
);
INSERT INTO `inittblname` VALUES ('Prefabs/Level/', 'Prefabs/Items/', 'Prefabs/Characters/', 'Prefabs/Characters/', '_light', '_npc', '_player', '0.5', '2', '5', '30', '7', '7', '2');
CREATE TABLE `player` (
	`guid` TEXT PRIMARY KEY,
	`level_completed` TEXT,
	`noads` TEXT,
	`diamond` TEXT,
	`gold` TEXT,
	`lastplayed` REAL,
	`levelsUnlocked` TEXT
);
CREATE TABLE `items` (
	`level` TEXT PRIMARY KEY,
	`detonator` INTEGER NOT NULL DEFAULT 0,
	`shield` INTEGER NOT NULL DEFAULT 0,
	`tnt` INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE `tutorials` (
	`level` TEXT,
	`wasShown` INTEGER DEFAULT '0'
);
INSERT INTO `tutorials` (`level`, `wasShown`) VALUES ('0-0', 0), ('0-1', 0), ('0-3', 0), ('0-4', 0), ('0-5', 0), ('0-9', 0), ('tnt', 0), ('detonator', 0), ('shield', 0), ('health', 0), ('power', 0);

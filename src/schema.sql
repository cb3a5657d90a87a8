-- The nine tables that BelbeRo.Methods.Queries reads for collection 1, with the columns its readers
-- map. A column read without an IsDBNull check is NOT NULL; one the readers check may be NULL.
-- For another collection N, create the same tables under lib_N.
CREATE TABLE IF NOT EXISTS `lib_1` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `parent_id` INT UNSIGNED NULL,
    `depth` TINYINT UNSIGNED NULL,
    `sort` INT UNSIGNED NOT NULL,
    `level` INT UNSIGNED NOT NULL,
    `nature` SMALLINT UNSIGNED NOT NULL,
    `code` VARCHAR(255) NULL,
    `lib_a` SMALLINT UNSIGNED NULL,
    `id_a` INT UNSIGNED NULL,
    `lib_b` SMALLINT UNSIGNED NULL,
    `id_b` INT UNSIGNED NULL,
    `sex` TINYINT UNSIGNED NULL,
    `value_a` DOUBLE NULL,
    `value_b` DOUBLE NULL,
    `value_c` DOUBLE NULL,
    `value_d` DOUBLE NULL,
    `ratio` TINYINT UNSIGNED NOT NULL,
    `confirmed` INT UNSIGNED NOT NULL,
    `count` INT UNSIGNED NOT NULL,
    `flag` TINYINT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_names` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `lang` VARCHAR(16) NULL,
    `field` VARCHAR(255) NULL,
    `text` TEXT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `popularity` INT UNSIGNED NOT NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_descriptions` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `lang` VARCHAR(16) NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `text` TEXT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_varchar` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `value` VARCHAR(255) NOT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_boolean` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `value` TINYINT(1) NOT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_date` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `value` DATETIME NOT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_double` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `value` DOUBLE NOT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_files` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NOT NULL,
    `fs` VARCHAR(255) NOT NULL,
    `value` VARCHAR(255) NOT NULL,
    `weight` TINYINT UNSIGNED NOT NULL,
    `source_id` INT UNSIGNED NULL
);

CREATE TABLE IF NOT EXISTS `lib_1_value` (
    `id` INT UNSIGNED NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `master_id` INT UNSIGNED NOT NULL,
    `row` SMALLINT UNSIGNED NOT NULL,
    `column` TINYINT UNSIGNED NOT NULL,
    `field` VARCHAR(255) NULL,
    `type` VARCHAR(255) NULL,
    `value_1` DOUBLE NULL,
    `value_2` DOUBLE NULL,
    `value_3` DOUBLE NULL,
    `value_4` DOUBLE NULL,
    `lib_1` SMALLINT UNSIGNED NULL,
    `id_1` INT UNSIGNED NULL,
    `lib_2` SMALLINT UNSIGNED NULL,
    `id_2` INT UNSIGNED NULL
);

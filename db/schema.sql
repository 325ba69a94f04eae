-- The database that testService reads; loading it again does no harm.
CREATE DATABASE IF NOT EXISTS test;
CREATE TABLE IF NOT EXISTS test.users (
    id INT PRIMARY KEY,
    nickname TEXT,
    password TEXT,
    numSocks INT,
    favNum INT
);
CREATE USER IF NOT EXISTS 'mysql_csharp'@'127.0.0.1' IDENTIFIED BY '';
GRANT ALL ON test.* TO 'mysql_csharp'@'127.0.0.1';

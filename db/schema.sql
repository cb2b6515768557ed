CREATE DATABASE IF NOT EXISTS security CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'security'@'localhost' IDENTIFIED BY 'security';
CREATE USER IF NOT EXISTS 'security'@'127.0.0.1' IDENTIFIED BY 'security';
GRANT ALL ON security.* TO 'security'@'localhost', 'security'@'127.0.0.1';
USE security;
CREATE TABLE IF NOT EXISTS PermissionGroup (
  PermissionGroupID INT PRIMARY KEY,
  PermissionGroupOrder INT NOT NULL DEFAULT 0,
  Deleted INT NOT NULL DEFAULT 0
);
CREATE TABLE IF NOT EXISTS PermissionGroupName (
  PermissionGroupNameID INT PRIMARY KEY,
  PermissionGroupID INT NOT NULL,
  LangID INT NOT NULL,
  PermissionGroupName VARCHAR(255) NOT NULL
) CHARACTER SET utf8mb4;

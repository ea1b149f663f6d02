DROP TABLE IF EXISTS "User", "Permission", "Role", "Branch";
CREATE TABLE "Branch" ("BranchId" int PRIMARY KEY, "BranchCode" text NOT NULL);
CREATE TABLE "Role" ("RoleId" int PRIMARY KEY, "Name" text NOT NULL);
CREATE TABLE "Permission" ("PermissionId" int PRIMARY KEY, "RoleId" int NOT NULL REFERENCES "Role", "SystemName" text NOT NULL);
CREATE TABLE "User" ("UserId" int PRIMARY KEY, "UserName" text NOT NULL, "EmailId" text NOT NULL, "FullName" text,
  "BranchId" int REFERENCES "Branch", "RoleId" int REFERENCES "Role");
INSERT INTO "Branch" VALUES (1, '101'), (2, '102'), (3, '103');
INSERT INTO "Role" VALUES (1, 'Administrator'), (2, 'Officer'), (3, 'Benefits analyst');
INSERT INTO "Permission" VALUES (1, 1, 'UserManagement'), (2, 2, 'StaticReports'), (3, 3, 'BenefitsAnalystDashboard');
INSERT INTO "User" VALUES (1, 'admin', 'admin@portal.example', 'Portal Admin', 1, 1),
  (2, 'user', 'officer@portal.example', 'Branch Officer', 2, 2),
  (3, 'user', 'clerk@portal.example', 'Branch Clerk', 3, 2),
  (4, 'user', 'analyst@portal.example', 'Benefits Analyst', 2, 3);

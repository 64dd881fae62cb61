-- The site's database on SQLite (standing in for SQL Server): start.sh creates App_Data/SavvyAppDb.sqlite from this file.
CREATE TABLE Admins (Id INTEGER PRIMARY KEY AUTOINCREMENT, Username TEXT, Password TEXT, Status TEXT);
CREATE TABLE Packages (Id INTEGER PRIMARY KEY AUTOINCREMENT, PackageName TEXT, Package_Details TEXT, Package_Charges TEXT, PackageSubCode TEXT, PackageUnSubCode TEXT, PackageSubMsg TEXT, PackageUnSubMsg TEXT, PackageCategory TEXT, Network TEXT, Validity TEXT);

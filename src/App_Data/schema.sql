CREATE TABLE Admins (Id INTEGER PRIMARY KEY AUTOINCREMENT, Username TEXT, Password TEXT, Status TEXT);
CREATE TABLE Packages (Id INTEGER PRIMARY KEY AUTOINCREMENT, PackageName TEXT, Package_Details TEXT, Package_Charges TEXT, PackageSubCode TEXT, PackageUnSubCode TEXT, PackageSubMsg TEXT, PackageUnSubMsg TEXT, PackageCategory TEXT, Network TEXT, Validity TEXT);

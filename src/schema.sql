CREATE TABLE Users (UserName TEXT, Password TEXT, Bank BOOLEAN);
CREATE TABLE Category (Name TEXT, Type TEXT, [User] TEXT, Date TEXT, SideNote TEXT);
CREATE TABLE BankInfo ([User] TEXT, Name TEXT, Branch TEXT, AccountNo TEXT, Balance INTEGER);

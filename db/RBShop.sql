-- RBShop on MariaDB: tables and the stored procedures the ClassLib calls.
-- Load with: mariadb < db/RBShop.sql (drops and rebuilds the database each time).
-- Procedure parameters are positional, in the order the C# code adds them.
SET NAMES utf8mb4;
DROP DATABASE IF EXISTS RBShop;
CREATE DATABASE IF NOT EXISTS RBShop CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE RBShop;

-- Categories. Column order is read by index (Rows[i][0] id, Rows[i][2] name) and by the text
-- commands in rbShopClass.cs. Name is the path of names ("家电|电视|"), Order the path of ids
-- ("1|5|"); top-level categories have Parent 0 and Level 1.
CREATE TABLE RBShopClass (
  RBShopClassId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBShopClassSourt INT NOT NULL DEFAULT 0,
  RBShopClassName VARCHAR(1000) NOT NULL DEFAULT '',
  RBShopClassOrder VARCHAR(100) NOT NULL DEFAULT '',
  RBShopClassParent INT NOT NULL DEFAULT 0,
  RBShopClassLevel INT NOT NULL DEFAULT 0,
  KEY (RBShopClassParent), KEY (RBShopClassOrder)
);

CREATE TABLE RBProduct (
  RBProductId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBProductClassId INT NOT NULL DEFAULT 0,
  RBShopId INT NOT NULL DEFAULT 0,
  RBProductName VARCHAR(100) NOT NULL DEFAULT '',
  RBProductCards VARCHAR(100) NOT NULL DEFAULT '',
  RBProductUnit VARCHAR(50) NOT NULL DEFAULT '',
  RBProductPrice INT NOT NULL DEFAULT 0,
  RBProductUserPrice INT NOT NULL DEFAULT 0,
  RBProductVipPrice INT NOT NULL DEFAULT 0,
  RBProductInfo MEDIUMTEXT NOT NULL DEFAULT '',
  RBProductPic VARCHAR(100) NOT NULL DEFAULT '',
  RBProductBigPic VARCHAR(100) NOT NULL DEFAULT '',
  RBProductStock INT NOT NULL DEFAULT 0,
  RBProductSell INT NOT NULL DEFAULT 0,
  RBProductViewNum INT NOT NULL DEFAULT 0,
  RBProductIsNew INT NOT NULL DEFAULT 0,
  RBProductIsSpe INT NOT NULL DEFAULT 0,
  RBProductIsHots INT NOT NULL DEFAULT 0,
  RBProductIsANew INT NOT NULL DEFAULT 0,
  RBProductIsASpe INT NOT NULL DEFAULT 0,
  RBProductIsAHots INT NOT NULL DEFAULT 0,
  RBProductAddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBProductClassId)
);

CREATE TABLE RBUser (
  RBUserId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBUserName VARCHAR(20) NOT NULL DEFAULT '',
  RBUserPass VARCHAR(50) NOT NULL DEFAULT '',
  RBUserEmail VARCHAR(100) NOT NULL DEFAULT '',
  RBUserRealName VARCHAR(20) NOT NULL DEFAULT '',
  RBUserIdcard VARCHAR(100) NOT NULL DEFAULT '',
  RBUserAddress VARCHAR(100) NOT NULL DEFAULT '',
  RBUserMail VARCHAR(6) NOT NULL DEFAULT '',
  RBUserTell VARCHAR(20) NOT NULL DEFAULT '',
  RBUserQQ VARCHAR(20) NOT NULL DEFAULT '',
  RBUserFax VARCHAR(20) NOT NULL DEFAULT '',
  RBUserSex VARCHAR(4) NOT NULL DEFAULT '',
  RBUserKind VARCHAR(20) NOT NULL DEFAULT '',
  RBUserCent INT NOT NULL DEFAULT 0,
  RBUserRb INT NOT NULL DEFAULT 0,
  RBUserIsVip INT NOT NULL DEFAULT 0,
  RBUserIsView INT NOT NULL DEFAULT 1,
  RBUserLoginTimes INT NOT NULL DEFAULT 0,
  RBUserLoginTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  RBUserLastLoginTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  UNIQUE KEY (RBUserName)
);

CREATE TABLE RBManager (
  RBManagerId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBManagerName VARCHAR(20) NOT NULL DEFAULT '',
  RBManagerPass VARCHAR(50) NOT NULL DEFAULT ''
);

CREATE TABLE RBNews (
  RBNewsId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBClassId INT NOT NULL DEFAULT 0,
  RBNewsTitle VARCHAR(200) NOT NULL DEFAULT '',
  RBNewsInfo MEDIUMTEXT NOT NULL DEFAULT '',
  RBNewsName VARCHAR(20) NOT NULL DEFAULT '',
  RBNewsTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBClassId)
);

CREATE TABLE RBFriend (
  RBFriendId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBFriendTitle VARCHAR(50) NOT NULL DEFAULT '',
  RBFriendUrl VARCHAR(50) NOT NULL DEFAULT '',
  RBFriendLogo VARCHAR(50) NOT NULL DEFAULT '',
  RBFriendIsTop INT NOT NULL DEFAULT 0,
  RBFriendTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE RBRemark (
  RBRemarkId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBProductId INT NOT NULL DEFAULT 0,
  RBRemarkName VARCHAR(20) NOT NULL DEFAULT '',
  RBRemarkTitle VARCHAR(200) NOT NULL DEFAULT '',
  RBRemarkInfo MEDIUMTEXT NOT NULL DEFAULT '',
  RBRemarkTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBProductId)
);

CREATE TABLE RBFavorite (
  RBFavoriteId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBProductId INT NOT NULL DEFAULT 0,
  RBUserId INT NOT NULL DEFAULT 0,
  RBFavoriteTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBUserId)
);

-- Cart lines (rbTempStore).
CREATE TABLE RBTempStore (
  RBTempStoreId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBUserId INT NOT NULL DEFAULT 0,
  RBProductId INT NOT NULL DEFAULT 0,
  RBProductNum INT NOT NULL DEFAULT 0,
  RBProductPrice INT NOT NULL DEFAULT 0,
  RBTempStoreTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBUserId)
);

-- Orders; the order number is a BIGINT like 20261214195703.
CREATE TABLE RBOrder (
  RBOrderId BIGINT NOT NULL PRIMARY KEY,
  RBUserId INT NOT NULL DEFAULT 0,
  RBOrderStatus INT NOT NULL DEFAULT 0,
  RBOrderDeliver VARCHAR(50) NOT NULL DEFAULT '',
  RBOrderPayment VARCHAR(50) NOT NULL DEFAULT '',
  RBProductAllMoney INT NOT NULL DEFAULT 0,
  RBOrderInfo VARCHAR(200) NOT NULL DEFAULT '',
  RBOrderTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  KEY (RBUserId)
);

-- Order lines: OrderAdd moves the member's cart lines here.
CREATE TABLE RBOrderDetail (
  RBOrderDetailId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBOrderId BIGINT NOT NULL,
  RBProductId INT NOT NULL DEFAULT 0,
  RBProductNum INT NOT NULL DEFAULT 0,
  RBProductPrice INT NOT NULL DEFAULT 0,
  KEY (RBOrderId)
);

-- Guestbook (rbBook, Book.aspx).
CREATE TABLE RBBook (
  RBBookId INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RBBookKind VARCHAR(20) NOT NULL DEFAULT '',
  RBBookName VARCHAR(20) NOT NULL DEFAULT '',
  RBBookEmail VARCHAR(100) NOT NULL DEFAULT '',
  RBBookAddress VARCHAR(100) NOT NULL DEFAULT '',
  RBBookTell VARCHAR(20) NOT NULL DEFAULT '',
  RBBookTitle VARCHAR(200) NOT NULL DEFAULT '',
  RBBookInfo MEDIUMTEXT NOT NULL DEFAULT '',
  RBBookTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);


DELIMITER //

-- Favorites
CREATE PROCEDURE FavoriteSleByUId(IN p_UserId INT) SELECT f.RBFavoriteId, f.RBProductId, f.RBUserId, f.RBFavoriteTime, IFNULL(p.RBProductName, '') AS RBProductName, IFNULL(p.RBProductPrice, 0) AS RBProductPrice, IFNULL(p.RBProductUserPrice, 0) AS RBProductUserPrice, IFNULL(p.RBProductVipPrice, 0) AS RBProductVipPrice, IFNULL(p.RBProductPic, '') AS RBProductPic FROM RBFavorite f LEFT JOIN RBProduct p ON p.RBProductId = f.RBProductId WHERE f.RBUserId = p_UserId ORDER BY f.RBFavoriteTime DESC, f.RBFavoriteId DESC//
-- a product already in the member's favorites is not added twice
CREATE PROCEDURE FavoriteAdd(IN p_ProductId INT, IN p_UserId INT, IN p_Time DATETIME) INSERT INTO RBFavorite (RBProductId, RBUserId, RBFavoriteTime) SELECT p_ProductId, p_UserId, p_Time FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM RBFavorite WHERE RBUserId = p_UserId AND RBProductId = p_ProductId)//
CREATE PROCEDURE FavoriteDel(IN p_FavoriteId INT) DELETE FROM RBFavorite WHERE RBFavoriteId = p_FavoriteId//

-- Friend links
CREATE PROCEDURE FriendSleAll() SELECT * FROM RBFriend ORDER BY RBFriendIsTop DESC, RBFriendTime DESC, RBFriendId DESC//
CREATE PROCEDURE FriendSleTop20() SELECT * FROM RBFriend ORDER BY RBFriendIsTop DESC, RBFriendTime DESC, RBFriendId DESC LIMIT 20//
CREATE PROCEDURE FriendAdd(IN p_Title VARCHAR(50), IN p_Url VARCHAR(50), IN p_Logo VARCHAR(50), IN p_IsTop INT, IN p_Time DATETIME) INSERT INTO RBFriend (RBFriendTitle, RBFriendUrl, RBFriendLogo, RBFriendIsTop, RBFriendTime) VALUES (p_Title, p_Url, p_Logo, p_IsTop, p_Time)//
CREATE PROCEDURE FriendDel(IN p_FriendId INT) DELETE FROM RBFriend WHERE RBFriendId = p_FriendId//

-- Managers
CREATE PROCEDURE ManagerInfo(IN p_ManagerId INT) SELECT * FROM RBManager WHERE RBManagerId = p_ManagerId//
CREATE PROCEDURE ManagerLogin(IN p_Name VARCHAR(50), IN p_Pass VARCHAR(100)) SELECT RBManagerId, RBManagerName FROM RBManager WHERE RBManagerName = p_Name AND RBManagerPass = p_Pass//
CREATE PROCEDURE ManagerUp(IN p_ManagerId INT, IN p_Name VARCHAR(50), IN p_Pass VARCHAR(100)) UPDATE RBManager SET RBManagerName = p_Name, RBManagerPass = p_Pass WHERE RBManagerId = p_ManagerId//

-- News (class 0 shop news, 1 articles)
CREATE PROCEDURE NewsSleById(IN p_NewsId INT) SELECT * FROM RBNews WHERE RBNewsId = p_NewsId//
CREATE PROCEDURE NewsSleByClassId(IN p_ClassId INT) SELECT * FROM RBNews WHERE RBClassId = p_ClassId ORDER BY RBNewsTime DESC, RBNewsId DESC//
CREATE PROCEDURE NewsSleByClassId6(IN p_ClassId INT) SELECT * FROM RBNews WHERE RBClassId = p_ClassId ORDER BY RBNewsTime DESC, RBNewsId DESC LIMIT 6//
CREATE PROCEDURE NewsAdd(IN p_ClassId INT, IN p_Title VARCHAR(200), IN p_Info MEDIUMTEXT, IN p_Name VARCHAR(20), IN p_Time DATETIME) INSERT INTO RBNews (RBClassId, RBNewsTitle, RBNewsInfo, RBNewsName, RBNewsTime) VALUES (p_ClassId, p_Title, p_Info, p_Name, p_Time)//
CREATE PROCEDURE NewsUp(IN p_NewsId INT, IN p_ClassId INT, IN p_Title VARCHAR(200), IN p_Info MEDIUMTEXT, IN p_Name VARCHAR(20), IN p_Time DATETIME) UPDATE RBNews SET RBClassId = p_ClassId, RBNewsTitle = p_Title, RBNewsInfo = p_Info, RBNewsName = p_Name, RBNewsTime = p_Time WHERE RBNewsId = p_NewsId//
CREATE PROCEDURE NewsDel(IN p_NewsId INT) DELETE FROM RBNews WHERE RBNewsId = p_NewsId//

-- Orders
CREATE PROCEDURE OrderSleById(IN p_OrderId BIGINT) SELECT * FROM RBOrder WHERE RBOrderId = p_OrderId//
CREATE PROCEDURE OrderDetail(IN p_OrderId BIGINT) SELECT d.RBOrderDetailId, d.RBOrderId, d.RBProductId, IFNULL(p.RBProductName, '') AS RBProductName, d.RBProductNum, d.RBProductPrice, d.RBProductNum * d.RBProductPrice AS TotalMoney FROM RBOrderDetail d LEFT JOIN RBProduct p ON p.RBProductId = d.RBProductId WHERE d.RBOrderId = p_OrderId ORDER BY d.RBOrderDetailId//
CREATE PROCEDURE OrderSleAll() SELECT o.*, IFNULL(u.RBUserName, '') AS RBUserName FROM RBOrder o LEFT JOIN RBUser u ON u.RBUserId = o.RBUserId ORDER BY o.RBOrderTime DESC, o.RBOrderId DESC//
CREATE PROCEDURE OrderSleByUId(IN p_UserId INT) SELECT * FROM RBOrder WHERE RBUserId = p_UserId ORDER BY RBOrderTime DESC, RBOrderId DESC//
-- stores the order, moves the member's cart lines into RBOrderDetail and empties the cart
CREATE PROCEDURE OrderAdd(IN p_OrderId BIGINT, IN p_UserId INT, IN p_Status INT, IN p_Deliver VARCHAR(50), IN p_Payment VARCHAR(50), IN p_AllMoney INT, IN p_Info VARCHAR(200), IN p_Time DATETIME)
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  INSERT INTO RBOrder (RBOrderId, RBUserId, RBOrderStatus, RBOrderDeliver, RBOrderPayment, RBProductAllMoney, RBOrderInfo, RBOrderTime) VALUES (p_OrderId, p_UserId, p_Status, p_Deliver, p_Payment, p_AllMoney, p_Info, p_Time);
  INSERT INTO RBOrderDetail (RBOrderId, RBProductId, RBProductNum, RBProductPrice) SELECT p_OrderId, RBProductId, RBProductNum, RBProductPrice FROM RBTempStore WHERE RBUserId = p_UserId ORDER BY RBTempStoreId;
  DELETE FROM RBTempStore WHERE RBUserId = p_UserId;
  COMMIT;
END//
CREATE PROCEDURE OrderUpStatus(IN p_OrderId BIGINT, IN p_Status INT) UPDATE RBOrder SET RBOrderStatus = p_Status WHERE RBOrderId = p_OrderId//
CREATE PROCEDURE OrderDel(IN p_OrderId BIGINT)
BEGIN
  DELETE FROM RBOrderDetail WHERE RBOrderId = p_OrderId;
  DELETE FROM RBOrder WHERE RBOrderId = p_OrderId;
END//

-- Products (newest first unless said otherwise)
CREATE PROCEDURE ProductSleById(IN p_ProductId INT) SELECT * FROM RBProduct WHERE RBProductId = p_ProductId//
CREATE PROCEDURE ProductSleByShopId_IsNew(IN p_ShopId INT) SELECT * FROM RBProduct WHERE RBShopId = p_ShopId AND RBProductIsNew = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsHots(IN p_ShopId INT) SELECT * FROM RBProduct WHERE RBShopId = p_ShopId AND RBProductIsHots = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsSpe(IN p_ShopId INT) SELECT * FROM RBProduct WHERE RBShopId = p_ShopId AND RBProductIsSpe = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleALL() SELECT * FROM RBProduct ORDER BY RBProductAddTime DESC, RBProductId DESC//
-- p_Order is a category's id path (RBShopClassOrder, e.g. '1|5|'): the products of that category
-- and of every category whose path starts with it.
CREATE PROCEDURE ProductSleByClassId(IN p_Order VARCHAR(255)) SELECT p.* FROM RBProduct p JOIN RBShopClass c ON c.RBShopClassId = p.RBProductClassId WHERE c.RBShopClassOrder LIKE CONCAT(p_Order, '%') ORDER BY p.RBProductAddTime DESC, p.RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsANew() SELECT * FROM RBProduct WHERE RBProductIsANew = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsAHots() SELECT * FROM RBProduct WHERE RBProductIsAHots = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsASpe() SELECT * FROM RBProduct WHERE RBProductIsASpe = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC//
CREATE PROCEDURE ProductSleByShopId_IsANew12() SELECT * FROM RBProduct WHERE RBProductIsANew = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC LIMIT 12//
CREATE PROCEDURE ProductSleByShopId_IsAHots12() SELECT * FROM RBProduct WHERE RBProductIsAHots = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC LIMIT 12//
CREATE PROCEDURE ProductSleByShopId_IsASpe12() SELECT * FROM RBProduct WHERE RBProductIsASpe = 1 ORDER BY RBProductAddTime DESC, RBProductId DESC LIMIT 12//
CREATE PROCEDURE ProductSleTop20() SELECT * FROM RBProduct ORDER BY RBProductSell DESC, RBProductId DESC LIMIT 20//
CREATE PROCEDURE ProductAdd(IN p_ClassId INT, IN p_ShopId VARCHAR(20), IN p_Name VARCHAR(100), IN p_Cards VARCHAR(100), IN p_Unit VARCHAR(50), IN p_Price INT, IN p_UserPrice INT, IN p_VipPrice INT, IN p_Info MEDIUMTEXT, IN p_Pic VARCHAR(100), IN p_BigPic VARCHAR(100), IN p_Stock INT, IN p_Sell INT, IN p_IsNew INT, IN p_IsSpe INT, IN p_IsHots INT, IN p_IsANew INT, IN p_IsASpe INT, IN p_IsAHots INT, IN p_Time DATETIME) INSERT INTO RBProduct (RBProductClassId, RBShopId, RBProductName, RBProductCards, RBProductUnit, RBProductPrice, RBProductUserPrice, RBProductVipPrice, RBProductInfo, RBProductPic, RBProductBigPic, RBProductStock, RBProductSell, RBProductIsNew, RBProductIsSpe, RBProductIsHots, RBProductIsANew, RBProductIsASpe, RBProductIsAHots, RBProductAddTime) VALUES (p_ClassId, p_ShopId, p_Name, p_Cards, p_Unit, p_Price, p_UserPrice, p_VipPrice, p_Info, p_Pic, p_BigPic, p_Stock, p_Sell, p_IsNew, p_IsSpe, p_IsHots, p_IsANew, p_IsASpe, p_IsAHots, p_Time)//
CREATE PROCEDURE ProductDel(IN p_ProductId INT) DELETE FROM RBProduct WHERE RBProductId = p_ProductId//

-- Reviews
CREATE PROCEDURE RemarkSleById(IN p_RemarkId INT) SELECT * FROM RBRemark WHERE RBRemarkId = p_RemarkId//
CREATE PROCEDURE RemarkSleAll() SELECT * FROM RBRemark ORDER BY RBRemarkTime DESC, RBRemarkId DESC//
CREATE PROCEDURE RemarkSleByPId(IN p_ProductId INT) SELECT * FROM RBRemark WHERE RBProductId = p_ProductId ORDER BY RBRemarkTime DESC, RBRemarkId DESC//
CREATE PROCEDURE RemarkAdd(IN p_ProductId INT, IN p_Name VARCHAR(20), IN p_Title VARCHAR(200), IN p_Info MEDIUMTEXT, IN p_Time DATETIME) INSERT INTO RBRemark (RBProductId, RBRemarkName, RBRemarkTitle, RBRemarkInfo, RBRemarkTime) VALUES (p_ProductId, p_Name, p_Title, p_Info, p_Time)//
CREATE PROCEDURE RemarkDel(IN p_RemarkId INT) DELETE FROM RBRemark WHERE RBRemarkId = p_RemarkId//
CREATE PROCEDURE RemarkDelByPId(IN p_ProductId INT) DELETE FROM RBRemark WHERE RBProductId = p_ProductId//

-- Categories (ordered by the sort field, then id)
CREATE PROCEDURE ClassSleById(IN p_Id INT) SELECT * FROM RBShopClass WHERE RBShopClassId = p_Id//
CREATE PROCEDURE ClassSleByParent(IN p_Parent INT) SELECT * FROM RBShopClass WHERE RBShopClassParent = p_Parent ORDER BY RBShopClassSourt, RBShopClassId//
CREATE PROCEDURE ClassSleByLevel(IN p_Level INT) SELECT * FROM RBShopClass WHERE RBShopClassLevel = p_Level ORDER BY RBShopClassSourt, RBShopClassId//
CREATE PROCEDURE ClassAdd(IN p_Sourt INT, IN p_Name VARCHAR(1000), IN p_Order VARCHAR(100), IN p_Parent INT, IN p_Level INT) INSERT INTO RBShopClass (RBShopClassSourt, RBShopClassName, RBShopClassOrder, RBShopClassParent, RBShopClassLevel) VALUES (p_Sourt, p_Name, IFNULL(p_Order, ''), p_Parent, p_Level)//
CREATE PROCEDURE ClassDelById(IN p_Id INT) DELETE FROM RBShopClass WHERE RBShopClassId = p_Id//

-- Cart
CREATE PROCEDURE TempStoreSleAll(IN p_UserId INT) SELECT t.RBTempStoreId, t.RBProductId, IFNULL(p.RBProductName, '') AS RBProductName, t.RBProductNum, t.RBProductPrice, t.RBProductNum * t.RBProductPrice AS TotalMoney, t.RBUserId, t.RBTempStoreTime FROM RBTempStore t LEFT JOIN RBProduct p ON p.RBProductId = t.RBProductId WHERE t.RBUserId = p_UserId ORDER BY t.RBTempStoreId//
CREATE PROCEDURE TempStoreAdd(IN p_UserId INT, IN p_ProductId INT, IN p_Num INT, IN p_Price INT, IN p_Time DATETIME) INSERT INTO RBTempStore (RBUserId, RBProductId, RBProductNum, RBProductPrice, RBTempStoreTime) VALUES (p_UserId, p_ProductId, p_Num, p_Price, p_Time)//
CREATE PROCEDURE TempStoreDel(IN p_TempStoreId INT) DELETE FROM RBTempStore WHERE RBTempStoreId = p_TempStoreId//
CREATE PROCEDURE TempStoreDelAll(IN p_UserId INT) DELETE FROM RBTempStore WHERE RBUserId = p_UserId//

-- Members
CREATE PROCEDURE UserSleById(IN p_UserId INT) SELECT * FROM RBUser WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserSleByName(IN p_Name VARCHAR(50)) SELECT * FROM RBUser WHERE RBUserName = p_Name//
CREATE PROCEDURE UserSleAll() SELECT * FROM RBUser ORDER BY RBUserId DESC//
CREATE PROCEDURE UserSleAllVip() SELECT * FROM RBUser WHERE RBUserIsVip = 1 ORDER BY RBUserId DESC//
CREATE PROCEDURE UserSleTop20() SELECT * FROM RBUser ORDER BY RBUserLastLoginTime DESC, RBUserId DESC LIMIT 20//
CREATE PROCEDURE OrderMoneyByUId(IN p_UserId INT) SELECT CAST(IFNULL(SUM(RBProductAllMoney), 0) AS SIGNED) AS OrderMoney FROM RBOrder WHERE RBUserId = p_UserId//
CREATE PROCEDURE FavoriteCountByUId(IN p_UserId INT) SELECT COUNT(*) AS FavoriteCount FROM RBFavorite WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserSleByNAP(IN p_Name VARCHAR(50), IN p_Pass VARCHAR(100)) SELECT * FROM RBUser WHERE RBUserName = p_Name AND RBUserPass = p_Pass//
-- a new member is active (IsView 1), not VIP, with no points, no R coins and no logins yet
CREATE PROCEDURE UserAdd(IN p_Name VARCHAR(20), IN p_Pass VARCHAR(100), IN p_Email VARCHAR(100), IN p_RealName VARCHAR(20), IN p_Idcard VARCHAR(100), IN p_Address VARCHAR(100), IN p_Mail VARCHAR(6), IN p_Tell VARCHAR(20), IN p_QQ VARCHAR(20), IN p_Fax VARCHAR(20), IN p_Sex VARCHAR(4), IN p_Kind VARCHAR(20), IN p_LoginTime DATETIME, IN p_LastLoginTime DATETIME) INSERT INTO RBUser (RBUserName, RBUserPass, RBUserEmail, RBUserRealName, RBUserIdcard, RBUserAddress, RBUserMail, RBUserTell, RBUserQQ, RBUserFax, RBUserSex, RBUserKind, RBUserCent, RBUserRb, RBUserIsVip, RBUserIsView, RBUserLoginTimes, RBUserLoginTime, RBUserLastLoginTime) VALUES (p_Name, p_Pass, p_Email, p_RealName, p_Idcard, p_Address, p_Mail, p_Tell, p_QQ, p_Fax, p_Sex, p_Kind, 0, 0, 0, 1, 0, p_LoginTime, p_LastLoginTime)//
CREATE PROCEDURE UserUpLastLoginTime(IN p_UserId INT, IN p_Time DATETIME) UPDATE RBUser SET RBUserLastLoginTime = p_Time WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpCent(IN p_UserId INT, IN p_Cent INT) UPDATE RBUser SET RBUserCent = RBUserCent + p_Cent WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpInfo(IN p_UserId INT, IN p_Email VARCHAR(100), IN p_RealName VARCHAR(20), IN p_Idcard VARCHAR(100), IN p_Address VARCHAR(100), IN p_Mail VARCHAR(6), IN p_Tell VARCHAR(20), IN p_QQ VARCHAR(20), IN p_Sex VARCHAR(4), IN p_Fax VARCHAR(20)) UPDATE RBUser SET RBUserEmail = p_Email, RBUserRealName = p_RealName, RBUserIdcard = p_Idcard, RBUserAddress = p_Address, RBUserMail = p_Mail, RBUserTell = p_Tell, RBUserQQ = p_QQ, RBUserSex = p_Sex, RBUserFax = p_Fax WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpLoginTimes(IN p_UserId INT) UPDATE RBUser SET RBUserLoginTimes = RBUserLoginTimes + 1 WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpPass(IN p_UserId INT, IN p_Pass VARCHAR(100)) UPDATE RBUser SET RBUserPass = p_Pass WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpRb(IN p_UserId INT, IN p_Rb INT) UPDATE RBUser SET RBUserRb = RBUserRb + p_Rb WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpView(IN p_UserId INT, IN p_IsView INT) UPDATE RBUser SET RBUserIsView = p_IsView WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserUpVip(IN p_UserId INT, IN p_IsVip INT) UPDATE RBUser SET RBUserIsVip = p_IsVip WHERE RBUserId = p_UserId//
CREATE PROCEDURE UserDel(IN p_UserId INT) DELETE FROM RBUser WHERE RBUserId = p_UserId//

-- Guestbook: kind, name, e-mail, address, phone, title, text, time
CREATE PROCEDURE BookAdd(IN p_Kind VARCHAR(20), IN p_Name VARCHAR(20), IN p_Email VARCHAR(100), IN p_Address VARCHAR(100), IN p_Tell VARCHAR(20), IN p_Title VARCHAR(200), IN p_Info MEDIUMTEXT, IN p_Time DATETIME) INSERT INTO RBBook (RBBookKind, RBBookName, RBBookEmail, RBBookAddress, RBBookTell, RBBookTitle, RBBookInfo, RBBookTime) VALUES (p_Kind, p_Name, p_Email, p_Address, p_Tell, p_Title, p_Info, p_Time)//

DELIMITER ;

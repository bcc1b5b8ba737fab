-- Schema and first rows of the site's database (SQLite, reached through the stubs/OleDb stand-in).
PRAGMA journal_mode = WAL;

CREATE TABLE login (id INTEGER PRIMARY KEY AUTOINCREMENT, username text, loginpass text, shuoming text);
CREATE TABLE lanmu1 (id INTEGER PRIMARY KEY AUTOINCREMENT, lanmu1 text, thetype text DEFAULT '', xuhao INTEGER DEFAULT 0, lanmu_image text DEFAULT '');
CREATE TABLE lanmu2 (id INTEGER PRIMARY KEY AUTOINCREMENT, lanmu1id INTEGER, lanmu2 text, thetype text, xuhao INTEGER DEFAULT 0, show INTEGER DEFAULT 1, content text DEFAULT '');
CREATE TABLE information (id INTEGER PRIMARY KEY AUTOINCREMENT, inforid INTEGER, infor1 text, infor2 text, title text, introduction text DEFAULT '', content text DEFAULT '', upload text DEFAULT '', zhuanti INTEGER DEFAULT 0, tuijian INTEGER DEFAULT 0, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE infor1 (id INTEGER PRIMARY KEY AUTOINCREMENT, infor1 text, xuhao INTEGER DEFAULT 0);
CREATE TABLE infor2 (id INTEGER PRIMARY KEY AUTOINCREMENT, infor1 text, infor2 text, xuhao INTEGER DEFAULT 0);
CREATE TABLE feedback (id INTEGER PRIMARY KEY AUTOINCREMENT, type text, name text, email text, tel text, product text, company text, content text, replay text DEFAULT '', thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE hr (id INTEGER PRIMARY KEY AUTOINCREMENT, post text, name text, xingbie text, xueli text, email text, jianli text, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE job (id INTEGER PRIMARY KEY AUTOINCREMENT, zhiwei text, bumen text, renshu INTEGER DEFAULT 1, xingzhi text, xingbie text, address text, yaoqiu text, beizhu text, startdate datetime, overdate datetime, xuhao INTEGER DEFAULT 0, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE network (id INTEGER PRIMARY KEY AUTOINCREMENT, name text, province text, city text, address text, contact text, tel text, worktime text, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE hyperlink (id INTEGER PRIMARY KEY AUTOINCREMENT, name text, url text, xuhao INTEGER DEFAULT 0);
CREATE TABLE orders (id INTEGER PRIMARY KEY AUTOINCREMENT, orderid text, name text, tel text, cercode text, province text, city text, email text, postcode text, address text, beizhu text, paystate INTEGER DEFAULT 0, sendstate INTEGER DEFAULT 0, sendexpense INTEGER DEFAULT 0, chargename text DEFAULT '', thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE orderlist (id INTEGER PRIMARY KEY AUTOINCREMENT, orderid text, pdid INTEGER, pdname text, pdxinghao text, pdnumber INTEGER DEFAULT 1, price INTEGER DEFAULT 0, tongji INTEGER DEFAULT 0, state INTEGER DEFAULT 0, validate INTEGER DEFAULT 0, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE prod1 (id INTEGER PRIMARY KEY AUTOINCREMENT, prod1 text, xuhao INTEGER DEFAULT 0);
CREATE TABLE prod2 (id INTEGER PRIMARY KEY AUTOINCREMENT, prod1 text, prod2 text, xuhao INTEGER DEFAULT 0);
CREATE TABLE product (id INTEGER PRIMARY KEY AUTOINCREMENT, prod1 text, prod2 text, name text, xinghao text, price INTEGER DEFAULT 0, introduct text DEFAULT '', content text DEFAULT '', upload text DEFAULT '', xuhao INTEGER DEFAULT 0, tuijian INTEGER DEFAULT 0, new INTEGER DEFAULT 0, thedate datetime DEFAULT (datetime('now', 'localtime')));
CREATE TABLE webset (id INTEGER PRIMARY KEY AUTOINCREMENT, wzname text, wzkeyword text, wzdescription text, logo text, logo_width text, logo_height text, banner_image text, banner_image_width text, banner_image_height text, banner_swf text, banner_swf_width text, banner_swf_height text, emailserver text, fajianemail text, emailpassword text, fajianname text, sendway INTEGER DEFAULT 1, em_order text, em_feedback text, em_hr text, lanmuad text, wzbottom text, wzcontact text, wzintroduct text);
CREATE TABLE ip (id INTEGER PRIMARY KEY AUTOINCREMENT, ip text, thedate datetime DEFAULT (datetime('now', 'localtime')));

-- Default admin account: admin / admin888 (the password stored as JiaMi's MD5).
INSERT INTO login (username, loginpass, shuoming) VALUES ('admin', '7FEF6171469E80D32C0559F88B377245', '超级管理员');

INSERT INTO webset (wzname, wzkeyword, wzdescription, logo, logo_width, logo_height, banner_image, banner_image_width, banner_image_height, banner_swf, banner_swf_width, banner_swf_height, emailserver, fajianemail, emailpassword, fajianname, sendway, em_order, em_feedback, em_hr, lanmuad, wzbottom, wzcontact, wzintroduct)
VALUES ('公司网站', '公司,产品', '公司网站', '', '', '', '', '', '', '', '', '', '', '', '', '', 1, '', '', '', '', '版权所有 公司网站', '电话：000-00000000', '本公司是一家专业的生产企业。');

-- The top sections (no page creates them) and one sub-section of each type that the section page loads.
INSERT INTO lanmu1 (id, lanmu1, thetype, xuhao) VALUES (1, '关于我们', 'normal', 1), (2, '新闻中心', 'normal', 2), (3, '产品中心', 'product', 3), (4, '客户服务', 'normal', 4), (5, '人力资源', 'normal', 5);
INSERT INTO lanmu2 (id, lanmu1id, lanmu2, thetype, xuhao, content) VALUES
 (1, 1, '公司简介', 'introduct', 1, '本公司是一家专业的生产企业。'),
 (2, 2, '公司新闻', 'article', 1, ''),
 (3, 4, '留言反馈', 'feedback', 1, ''),
 (4, 4, '服务网络', 'network', 2, ''),
 (5, 5, '招聘职位', 'hrzp', 1, ''),
 (6, 5, '在线应聘', 'hrjoin', 2, '');

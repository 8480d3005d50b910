-- The book site's member table, as VelmeRia reads it (MariaDB/MySQL, database velmeria_import).
-- Readers: 007 import_qualalix.cs (bulk import, "where uid>=.. and uid<=.. order by uid desc") and
-- user/jihuokanshu.aspx.cs (activation of one book-site member by uid); both read every column
-- below with MySqlDataReader.GetString.
--   uid    book-site member id; becomes NT_User.Kid (user/port.aspx?kid=uid&m=md5(email))
--   uname  nickname, email  login e-mail, pass  md5 of the password in lower-case hex (as Input.MD5)
--   sex    0 unknown, 1 male, 2 female (as NT_UserInfo.Sex), qq / msn / mobile contact details

CREATE TABLE IF NOT EXISTS jieqi_system_users (
    uid INT UNSIGNED NOT NULL AUTO_INCREMENT,
    uname VARCHAR(30) NOT NULL DEFAULT '',
    email VARCHAR(60) NOT NULL DEFAULT '',
    pass VARCHAR(32) NOT NULL DEFAULT '',
    sex TINYINT UNSIGNED NOT NULL DEFAULT 0,
    qq VARCHAR(15) NOT NULL DEFAULT '',
    msn VARCHAR(60) NOT NULL DEFAULT '',
    mobile VARCHAR(20) NOT NULL DEFAULT '',
    PRIMARY KEY (uid),
    KEY email (email)
) DEFAULT CHARSET=utf8 COLLATE=utf8_general_ci;

-- One book-site reader to activate (password "reader1").
INSERT IGNORE INTO jieqi_system_users (uid, uname, email, pass, sex, qq, msn, mobile)
VALUES (1001, 'reader1001', 'reader1001@book.example', MD5('reader1'), 2, '1001001', '', '');

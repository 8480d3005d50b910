-- VelmeRia: creating the first administrator (T-SQL template; run after schema.sql).
-- The back office (007 Login.aspx.cs -> 001 Manager.Login -> 004 Manager) hashes the typed password with
-- VelmeRia.Common.Input.MD5(password, false) and compares that string with NT_Admin.Password as it is stored.
-- So @Password must hold exactly what Input.MD5(password, false) returns for the chosen password (same
-- characters and letter case); compute it with that method. State 0 = not locked (EnumUserState.Lock is 1).
-- From a program, run the INSERT below as a parameterised command with @LoginName, @TrueName, @Password;
-- by hand, replace the three SET values first. No real password belongs in this file.

DECLARE @LoginName nvarchar(50), @TrueName nvarchar(50), @Password nvarchar(50)
SET @LoginName = N'admin'
SET @TrueName = N'Administrator'
SET @Password = N'(output of Input.MD5(password, false))'
INSERT INTO [NT_Admin] ([LoginName], [TrueName], [Password], [State], [LoginTimes]) VALUES (@LoginName, @TrueName, @Password, 0, 0)
GO

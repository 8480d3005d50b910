-- VelmeRia starting rows (T-SQL), loaded after schema.sql into the empty tables.
-- Areas: provinces have ParentID 0, cities point at their province (Dict.CityList, the area drop-downs).
-- Financial types: system rows have UserID 0; Type 0 = expense (支出), 1 = income (收入); children point at a top type.
-- Movie sorts: the sort dictionary the movie pages offer.
-- First administrator: see admin.sql.

INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'北京', 0)
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'上海', 0)
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'广东', 0)
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'浙江', 0)
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'江苏', 0)
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) VALUES (0, N'四川', 0)
GO
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'东城区', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'北京'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'海淀区', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'北京'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'朝阳区', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'北京'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'黄浦区', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'上海'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'浦东新区', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'上海'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'广州', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'广东'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'深圳', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'广东'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'珠海', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'广东'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'杭州', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'浙江'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'宁波', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'浙江'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'南京', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'江苏'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'苏州', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'江苏'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'成都', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'四川'
INSERT INTO [NT_Dict_Area] ([ParentID], [Name], [IsLock]) SELECT [ID], N'绵阳', 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'四川'
GO
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) VALUES (0, 0, N'餐饮', 0, 0)
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) VALUES (0, 0, N'交通', 0, 0)
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) VALUES (0, 0, N'购物', 0, 0)
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) VALUES (0, 0, N'工资', 1, 0)
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) VALUES (0, 0, N'奖金', 1, 0)
GO
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'早餐', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'餐饮'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'午餐', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'餐饮'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'晚餐', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'餐饮'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'公交', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'交通'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'打车', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'交通'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'服装', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'购物'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'日用品', 0, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'购物'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'月薪', 1, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'工资'
INSERT INTO [NT_FinancialType] ([UserID], [ParentID], [Name], [Type], [IsLock]) SELECT 0, [ID], N'年终奖', 1, 0 FROM [NT_FinancialType] WHERE [ParentID] = 0 AND [Name] = N'奖金'
GO
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'动作')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'喜剧')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'爱情')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'科幻')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'剧情')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'动画')
INSERT INTO [NT_Dict_MovieSort] ([SortName]) VALUES (N'纪录片')
GO
-- Constellations (Space.getConstellation(0), the zodiac drop-down; NT_UserInfo.Constellation holds the ID).
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'白羊座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'金牛座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'双子座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'巨蟹座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'狮子座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'处女座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'天秤座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'天蝎座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'射手座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'摩羯座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'水瓶座')
INSERT INTO [NT_Dict_Constellation] ([Name]) VALUES (N'双鱼座')
GO
-- Vocations (Space.getConstellation(2), the vocation drop-down; more are added in manage/System/VocationAdd).
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'计算机/互联网', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'教育/培训', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'金融/银行', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'医疗/卫生', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'制造业', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'学生', 0)
INSERT INTO [NT_Dict_Vocation] ([Name], [IsLock]) VALUES (N'其他', 0)
GO
-- Schools (Space.getShool / searchShool, the school picker of user/Space/EducationInfo): AreaID is the city,
-- for universities the province (user/Space/ChooseShool lists provinces for them);
-- DegreeID the EnumStudyGrade of the school (1 初中, 2 高中, 3 大学); academies point at their school.
INSERT INTO [NT_Dict_School] ([SchoolName], [AreaID], [DegreeID], [IsLock]) SELECT N'北京大学', [ID], 3, 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'北京'
INSERT INTO [NT_Dict_School] ([SchoolName], [AreaID], [DegreeID], [IsLock]) SELECT N'清华大学', [ID], 3, 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'北京'
INSERT INTO [NT_Dict_School] ([SchoolName], [AreaID], [DegreeID], [IsLock]) SELECT N'北京一零一中学', [ID], 2, 0 FROM [NT_Dict_Area] WHERE [Name] = N'海淀区'
INSERT INTO [NT_Dict_School] ([SchoolName], [AreaID], [DegreeID], [IsLock]) SELECT N'浙江大学', [ID], 3, 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'浙江'
INSERT INTO [NT_Dict_School] ([SchoolName], [AreaID], [DegreeID], [IsLock]) SELECT N'南京大学', [ID], 3, 0 FROM [NT_Dict_Area] WHERE [ParentID] = 0 AND [Name] = N'江苏'
GO
INSERT INTO [NT_Dict_Academy] ([SchoolID], [Name], [IsLock]) SELECT [ID], N'信息科学技术学院', 0 FROM [NT_Dict_School] WHERE [DegreeID] = 3
INSERT INTO [NT_Dict_Academy] ([SchoolID], [Name], [IsLock]) SELECT [ID], N'经济学院', 0 FROM [NT_Dict_School] WHERE [DegreeID] = 3
INSERT INTO [NT_Dict_Academy] ([SchoolID], [Name], [IsLock]) SELECT [ID], N'文学院', 0 FROM [NT_Dict_School] WHERE [DegreeID] = 3
GO
-- 空间模板: 代码缺省使用的 gudian (logs/space/template/gudian)
INSERT INTO [NT_SpaceTemplate] ([TName], [TPath], [TPicture], [IPoint], [GPoint]) VALUES (N'古典', N'gudian', N'', 0, 0)
GO
-- 游戏: 顶级分类 ParentID 0, 子分类指向其顶级分类; flashurl 是游戏的 flash 文件 (外部内容, upload/game 只放空白占位文件)
INSERT INTO [NT_GameClass] ([ParentID], [Name]) VALUES (0, N'益智')
INSERT INTO [NT_GameClass] ([ParentID], [Name]) VALUES (0, N'动作')
GO
INSERT INTO [NT_GameClass] ([ParentID], [Name]) SELECT [ID], N'棋牌' FROM [NT_GameClass] WHERE [ParentID] = 0 AND [Name] = N'益智'
GO
INSERT INTO [NT_Game] ([ClassID], [flashname], [flashurl], [body]) SELECT [ID], N'连连看', N'/upload/game/lianliankan.swf', N'找出两张相同的图案连起来消除。' FROM [NT_GameClass] WHERE [Name] = N'益智'
INSERT INTO [NT_Game] ([ClassID], [flashname], [flashurl], [body]) SELECT [ID], N'五子棋', N'/upload/game/wuziqi.swf', N'先连成五子的一方获胜。' FROM [NT_GameClass] WHERE [Name] = N'棋牌'
INSERT INTO [NT_Game] ([ClassID], [flashname], [flashurl], [body]) SELECT [ID], N'赛车', N'/upload/game/saiche.swf', N'方向键驾驶，最先到终点者胜。' FROM [NT_GameClass] WHERE [Name] = N'动作'
GO

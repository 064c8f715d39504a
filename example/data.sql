-- 示例数据
insert into T_Class (ID, ParentID, Name, Link, Display, OrderNumber, ArticleDetail) values
	(1, 0, '新闻中心', null, '1', 1, null),
	(2, 0, '产品展示', null, '1', 2, 'product_detail'),
	(3, 0, '合作伙伴', 'https://www.example.com/', '1', 3, null),
	(4, 0, '内部栏目', null, '0', 4, null),
	(11, 1, '公司新闻', null, '1', 1, null),
	(12, 1, '行业动态', null, '1', 2, null),
	(21, 2, '软件产品', null, '1', 1, null);
insert into T_Article (ID, ClassID, Title, Link, ActDatetime, Introduction, Photo, Display, Passed, Attribute, OrderNumber) values
	(1, 11, '公司成立十周年庆典隆重举行', null, '2026-11-02 09:30:00', '全体员工共同庆祝公司成立十周年。', 'news1.jpg', '1', '1', 1, 2),
	(2, 12, '行业年度报告发布', null, '2026-11-20 14:00:00', '报告回顾了本年度的行业发展。', null, '1', '1', 0, 0),
	(3, 1, '媒体报道', 'https://www.example.com/report', '2026-10-15 08:00:00', '转载的外部报道。', null, '1', '1', 0, 0),
	(4, 11, '尚未审核的新闻', null, '2026-12-01 10:00:00', '这篇文章还没有通过审核。', null, '1', '0', 0, 0),
	(5, 12, '已隐藏的新闻', null, '2026-12-02 10:00:00', '这篇文章不显示。', null, '0', '1', 0, 0),
	(6, 21, '新版管理软件上市', null, '2026-11-28 16:00:00', '新版本带来更快的检索。', 'soft.jpg', '1', '1', 1, 0),
	(7, 21, '管理软件使用指南', null, '2026-11-29 11:00:00', '从安装到日常使用。', null, '1', '1', 0, 0);

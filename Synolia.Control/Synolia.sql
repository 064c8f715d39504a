-- NavigationMenu 与 NavigationList 读取的两张表 (SQL Server)
create table T_Class (
	ID int primary key,
	ParentID int not null default 0,
	Name nvarchar(50) not null,
	Link nvarchar(200) null,
	Display char(1) not null default '1',
	OrderNumber int not null default 0,
	ArticleDetail nvarchar(50) null
);
create table T_Article (
	ID int primary key,
	ClassID int not null,
	Title nvarchar(200) not null,
	Link nvarchar(200) null,
	ActDatetime datetime not null,
	Introduction nvarchar(1000) null,
	Photo nvarchar(200) null,
	Display char(1) not null default '1',
	Passed char(1) not null default '1',
	Attribute int not null default 0,
	OrderNumber int not null default 0
);

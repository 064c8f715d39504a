/*
 * Runs SQLAccess and DataAccess against the configured Synolia database; each test creates its own
 * table names, because tables stay on the shared database between tests.
 */
using System;
using System.Data;
using Synolia.Class;
using Xunit;

public class SQLAccessTest
{
	private SQLAccess m_access = new SQLAccess(Site.ConnectionString);

	[Fact]
	public void ExecuteSqlThenQuery()
	{
		m_access.ExecuteSql("create table T_Query (ID int, Name nvarchar(20))");
		m_access.ExecuteSql("insert into T_Query values (1, '甲'), (2, '乙')");
		DataSet dataSet = m_access.CreateDataSet("select * from T_Query order by ID", "Query");
		// Every column that is not a date comes back as a string, so the int ID reads as "1".
		Assert.Equal(new object[] { "1", "甲" }, dataSet.Tables["Query"].Rows[0].ItemArray);
		DataTable table = m_access.CreateDataTable("select Name from T_Query where ID=2");
		Assert.Equal("乙", ((DataRow)Assert.Single(table.Rows))["Name"]);
	}

	[Fact]
	public void ExecuteSqlReturnOne()
	{
		m_access.ExecuteSql("create table T_One (ID int, Name nvarchar(20))");
		m_access.ExecuteSql("insert into T_One values (1, '  甲  ')");
		// The value is expected trimmed, and an empty string when no row matches.
		Assert.Equal("甲", m_access.ExecuteSqlReturnOne("select * from T_One", "Name"));
		Assert.Equal("", m_access.ExecuteSqlReturnOne("select * from T_One where ID=2", "Name"));
	}

	[Fact]
	public void ServerErrorComesBackAsPlainException()
	{
		// Assert.Throws matches the exact type, so the server's error must arrive as a plain
		// Exception that keeps its text.
		Exception ex = Assert.Throws<Exception>(() => m_access.CreateDataTable("select * from T_Missing"));
		Assert.Contains("no such table: T_Missing", ex.Message);
	}

	[Fact]
	public void DataAccessReadsThroughConfiguredConnection()
	{
		DataAccess access = new DataAccess();
		Assert.Equal("产品展示", access.ExecuteSqlReturnOne("select * from T_Class where ID=2", "Name"));
		Assert.Equal(3, access.CreateDataTable("select top 3 * from T_Class").Rows.Count);
	}
}

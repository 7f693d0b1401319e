using System;
using System.Data;
using System.Linq;
using DalnoBex.DalnoBexModel;
using LibCLR;
using Welnenix.DataAccessLayer;
using Xunit;

namespace DalnoBex.Tests
{
	public class DataAccessTests
	{
		public DataAccessTests()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.Exec("delete from [LTC_GT] where [key] like 'test.%'");
				stmt.Exec("delete from [ObjectStorage] where [Class] = 'Test'");
			}
		}

		[Fact]
		public void ObjectStorageSavesLoadsEnumeratesUpdatesAndDeletes()
		{
			Assert.True(ObjectStorage.Save("Test", "b", "me", "me", "one", ObjectStorage.SaveMode.Insert));
			Assert.False(ObjectStorage.Save("Test", "b", "me", "me", "two", ObjectStorage.SaveMode.Insert));
			Assert.Equal("one", ObjectStorage.Load("Test", "b", "me"));
			Assert.True(ObjectStorage.Save("Test", "b", "me", "me", "three", ObjectStorage.SaveMode.Both));
			Assert.True(ObjectStorage.Save("Test", "a", "me", "me", "four"));
			Assert.False(ObjectStorage.Save("Test", "c", "me", "me", "five", ObjectStorage.SaveMode.Update));
			Assert.Equal(new[] { "a=four", "b=three" }, ObjectStorage.Enumerate("Test", "me").Select(kv => kv.Key + "=" + kv.Value));
			Assert.Empty(ObjectStorage.Enumerate("Test", "you"));

			ObjectStorage.Update("Test", "b", "me", "me", old => old + "+");
			Assert.Equal("three+", ObjectStorage.Load("Test", "b", "me"));

			Assert.True(ObjectStorage.Delete("Test", "b", "me"));
			Assert.Null(ObjectStorage.Load("Test", "b", "me"));
			Assert.False(ObjectStorage.Delete("Test", "b", "me"));
		}

		[Fact]
		public void StatementReadsRowsRunsPreparedSqlAndKeepsParameters()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				foreach (var key in new[] { "test.b", "test.a", "test.c" })
					Assert.Equal(1, stmt.Insert("LTC_GT", "*key", key, "val", key.ToUpper()));

				Assert.True(stmt.Open("select [key], [val] from [LTC_GT] where [key] like 'test.%' order by [key]"));
				Assert.Equal("test.a", stmt.S("KEY"));
				Assert.True(stmt.Read());
				Assert.Equal("test.a", stmt.S("key"));
				Assert.True(stmt.Read());
				Assert.Equal("test.b", stmt.S("key"));
				Assert.True(stmt.Read());
				Assert.False(stmt.Read());
				Assert.True(stmt.IsEof);

				stmt.AddPar("key", "test.a");
				stmt.Prepare("select [val] from [LTC_GT] where [key] = @key");
				Assert.True(stmt.ReOpen());
				Assert.Equal("TEST.A", stmt.S("val"));
				stmt.SetPar("key", "test.z");
				Assert.False(stmt.ReOpen());

				stmt.AddPar("key", "test.c");
				stmt.AddPar("val", null);
				Assert.Equal(1, stmt.Exec("update [LTC_GT] set [val] = @val where [key] = @key"));
				Assert.False(stmt.HasPar("key"));
				stmt.RebindPars();
				Assert.True(stmt.HasPar("key"));
				stmt.SetPar("key", "test.b");
				Assert.Equal(1, stmt.Exec("update [LTC_GT] set [val] = @val where [key] = @key"));

				Assert.Equal(1, stmt.Update("LTC_GT", "*key", "test.a", "val", 'X'));
				Assert.Equal(0, stmt.Update("LTC_GT", "*key", "test.none", "val", "Y"));

				stmt.Open("select [val], 12.5 num, getdate() now from [LTC_GT] where [key] = 'test.c'");
				Assert.Null(stmt.S("val"));
				Assert.Equal("none", stmt.S("val", "none"));
				Assert.Equal(0, stmt.I("val"));
				Assert.Equal(DateTime.MinValue, stmt.T("val"));
				Assert.Equal(12.5m, stmt.D("num"));
				Assert.Equal(12, stmt.I("num"));
				Assert.Equal(DateTime.Today, stmt.T("now").Date);
				Assert.False(stmt.HasFld("missing"));

				stmt.Open("select [val] from [LTC_GT] where [key] = 'test.a'");
				Assert.Equal("X", stmt.S("val"));
			}
		}

		[Fact]
		public void TransactionRollsBackUnlessEnded()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				using (var tran = new DbTran(con, IsolationLevel.Serializable))
					stmt.Insert("LTC_GT", "key", "test.rolledback", "val", "");
				using (var tran = new DbTran(con))
				{
					stmt.Insert("LTC_GT", "key", "test.committed", "val", "");
					tran.End(true);
				}
				stmt.Open("select [key] from [LTC_GT] where [key] like 'test.%'");
				Assert.Equal("test.committed", stmt.S("key"));
				Assert.False(stmt.Read() && stmt.Read());
			}
		}

		class Setting
		{
			public string key;
			public string val;
		}

		[Fact]
		public void BinderLoadsAModelFromARowAndSavesItIntoParameters()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				stmt.Insert("LTC_GT", "key", "test.bind", "val", "loaded");
				var setting = new Setting();
				var binder = new DbBinder(setting).SetDbToModelTransform("val", v => ((string)v).ToUpper());
				stmt.Open("select [key], [val] from [LTC_GT] where [key] = 'test.bind'");
				binder.DbToModel(stmt);
				Assert.Equal("test.bind", setting.key);
				Assert.Equal("LOADED", setting.val);

				setting.key = "test.saved";
				binder.ModelToDb(stmt);
				stmt.Exec("insert into [LTC_GT]([key], [val]) values(@key, @val)");
				stmt.Open("select [val] from [LTC_GT] where [key] = 'test.saved'");
				Assert.Equal("LOADED", stmt.S("val"));
			}
		}
	}
}

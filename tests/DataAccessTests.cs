/*
 * Checks the data access and binding helpers against the practice database: ObjectStorage save
 * modes, the statement's cursor and parameter handling, DbTran commit and rollback, GuiBinder and
 * DbBinder moving values between controls, rows and objects, and MemberAccess reaching members by
 * name. The tests write only LTC_GT keys starting with test. and ObjectStorage rows of class Test,
 * and the constructor deletes both first.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DalnoBex.DalnoBexModel;
using LibCLR;
using Welnenix.DataAccessLayer;
using Welnenix.GUI;
using Xunit;

namespace DalnoBex.Tests
{
	public class DataAccessTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this cleanup runs before every test.
		/// </summary>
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
			// Insert fails when the key exists and Update fails when it does not; Both overwrites
			// "b", and the call without a mode inserts "a".
			Assert.True(ObjectStorage.Save("Test", "b", "me", "me", "one", ObjectStorage.SaveMode.Insert));
			Assert.False(ObjectStorage.Save("Test", "b", "me", "me", "two", ObjectStorage.SaveMode.Insert));
			Assert.Equal("one", ObjectStorage.Load("Test", "b", "me"));
			Assert.True(ObjectStorage.Save("Test", "b", "me", "me", "three", ObjectStorage.SaveMode.Both));
			Assert.True(ObjectStorage.Save("Test", "a", "me", "me", "four"));
			Assert.False(ObjectStorage.Save("Test", "c", "me", "me", "five", ObjectStorage.SaveMode.Update));
			Assert.True(ObjectStorage.Save("Test", "a", "me", "me", "six", ObjectStorage.SaveMode.Update));
			// Enumerate lists one owner's entries sorted by key.
			Assert.Equal(new[] { "a=six", "b=three" }, ObjectStorage.Enumerate("Test", "me").Select(kv => kv.Key + "=" + kv.Value));
			Assert.Empty(ObjectStorage.Enumerate("Test", "you"));

			// Update replaces the stored value with the function's result, here turning "three"
			// into "three+".
			ObjectStorage.Update("Test", "b", "me", "me", old => old + "+");
			Assert.Equal("three+", ObjectStorage.Load("Test", "b", "me"));

			Assert.True(ObjectStorage.Delete("Test", "b", "me"));
			Assert.Null(ObjectStorage.Load("Test", "b", "me"));
			// Deleting an entry that is gone returns false.
			Assert.False(ObjectStorage.Delete("Test", "b", "me"));
		}

		[Fact]
		public void StatementReadsRowsRunsPreparedSqlAndKeepsParameters()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				// Insert returns the affected row count.
				foreach (var key in new[] { "test.b", "test.a", "test.c" })
					Assert.Equal(1, stmt.Insert("LTC_GT", "*key", key, "val", key.ToUpper()));

				// Open leaves the cursor on the first row, and the first Read returns that same
				// row again, so three rows take three true Reads. Column names match regardless of
				// case.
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
				// ReOpen runs the prepared SQL with the current parameter values and returns false
				// when no row comes back.
				stmt.Prepare("select [val] from [LTC_GT] where [key] = @key");
				Assert.True(stmt.ReOpen());
				Assert.Equal("TEST.A", stmt.S("val"));
				stmt.SetPar("key", "test.z");
				Assert.False(stmt.ReOpen());

				stmt.AddPar("key", "test.c");
				stmt.AddPar("val", "changed");
				// Exec clears the parameters afterwards, and RebindPars brings back the last set,
				// so @val is still "changed" when test.b is updated.
				Assert.Equal(1, stmt.Exec("update [LTC_GT] set [val] = @val where [key] = @key"));
				Assert.False(stmt.HasPar("key"));
				stmt.RebindPars();
				Assert.True(stmt.HasPar("key"));
				stmt.SetPar("key", "test.b");
				Assert.Equal(1, stmt.Exec("update [LTC_GT] set [val] = @val where [key] = @key"));

				// In Update, the column written with a leading * picks the row. No matching row
				// gives 0, and the char 'X' is stored as "X".
				Assert.Equal(1, stmt.Update("LTC_GT", "*key", "test.a", "val", 'X'));
				Assert.Equal(0, stmt.Update("LTC_GT", "*key", "test.none", "val", "Y"));

				// A null reads as null, as the given default, as 0 or as DateTime.MinValue
				// depending on the reader, and 12.5 reads as 12 through I.
				stmt.Open("select cast(null as varchar(10)) [val], 12.5 num, getdate() now");
				Assert.Null(stmt.S("val"));
				Assert.Equal("none", stmt.S("val", "none"));
				Assert.Equal(0, stmt.I("val"));
				Assert.Equal(DateTime.MinValue, stmt.T("val"));
				Assert.Equal(12.5m, stmt.D("num"));
				Assert.Equal(12, stmt.I("num"));
				Assert.Equal(DateTime.Today, stmt.T("now").Date);
				Assert.False(stmt.HasFld("missing"));

				stmt.Open("select [val] from [LTC_GT] where [key] in ('test.a', 'test.b') order by [key]");
				Assert.Equal("X", stmt.S("val"));
				// The first Read returns test.a again and the second moves to test.b, which the
				// rebound update set to "changed".
				stmt.Read();
				stmt.Read();
				Assert.Equal("changed", stmt.S("val"));
			}
		}

		[Fact]
		public void TransactionRollsBackUnlessEnded()
		{
			using (var con = DalnoBex.NewPracticeCon(true))
			using (var stmt = con.NewStmt())
			{
				// Disposing without End rolls the insert back, while End(true) commits.
				using (var tran = new DbTran(con, IsolationLevel.Serializable))
					stmt.Insert("LTC_GT", "key", "test.rolledback", "val", "");
				using (var tran = new DbTran(con))
				{
					stmt.Insert("LTC_GT", "key", "test.committed", "val", "");
					tran.End(true);
				}
				stmt.Open("select [key] from [LTC_GT] where [key] like 'test.%'");
				Assert.Equal("test.committed", stmt.S("key"));
				// Since the first Read gives the committed row again, a second successful Read
				// would mean a second row.
				Assert.False(stmt.Read() && stmt.Read());
			}
		}

		class Visit
		{
			public string Note;
			public string Doctor;
			public int Units;
			public DateTime Seen;
			public string Code() => "99213";
			public void SetNote(string note) { Note = note; }
		}

		[Fact]
		public void BinderTakesUnsetMembersAndRejectsABadNumberAndMembersCanBeMethods()
		{
			using (var form = new Form())
			{
				var units = new TextBox { Name = "Units" };
				var seen = new DateTimePicker { Name = "Seen" };
				form.Controls.AddRange(new Control[] { new TextBox { Name = "Note" }, new Label { Name = "Doctor" }, units, seen });
				var visit = new Visit();
				// Controls are matched to Visit members by name.
				var binder = new GuiBinder(form, visit);
				binder.LoadToCtls();
				// An unset DateTime is shown as today in the picker.
				Assert.Equal(DateTime.Today, seen.Value.Date);
				units.Text = "two";
				// Text that is not a number makes SaveToModel fail; "2" is then stored as 2, and
				// the empty label gives Doctor "".
				Assert.False(binder.SaveToModel());
				units.Text = "2";
				Assert.True(binder.SaveToModel());
				Assert.Equal(2, visit.Units);
				Assert.Equal("", visit.Doctor);
			}

			var v = new Visit();
			// HasMember and Get also work on a method, and Set calls a one-argument method with
			// the value.
			Assert.True(v.HasMember("Code"));
			Assert.Equal("99213", v.Get("Code"));
			MemberAccess.Set(v, "SetNote", "seen");
			Assert.Equal("seen", v.Note);

			var list = new ListView { View = View.Details };
			list.Columns.Add("Chart");
			list.Columns.Add("Name");
			list.Items.Add("P0001");
			// The test checks only that the resize completes.
			ListViewUtil.ResizeCols(list, false);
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
				// The transform upper-cases val on its way from the row into the model.
				var binder = new DbBinder(setting).SetDbToModelTransform("val", v => ((string)v).ToUpper());
				stmt.Open("select [key], [val] from [LTC_GT] where [key] = 'test.bind'");
				binder.DbToModel(stmt);
				Assert.Equal("test.bind", setting.key);
				Assert.Equal("LOADED", setting.val);

				setting.key = "test.saved";
				// ModelToDb adds the members as parameters @key and @val, so the insert copies the
				// model, with val still "LOADED".
				binder.ModelToDb(stmt);
				stmt.Exec("insert into [LTC_GT]([key], [val]) values(@key, @val)");
				stmt.Open("select [val] from [LTC_GT] where [key] = 'test.saved'");
				Assert.Equal("LOADED", stmt.S("val"));
			}
		}
	}
}

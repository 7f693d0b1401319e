/*
 * Copies values by reflection between a plain object's public fields or properties and a DbStmt's
 * columns and parameters, matching them by member name. Constructing or rebinding scans the
 * object's type and builds one Binding per public instance or static field or property. It then
 * calls the type's public SetupDbBinder(DbBinder) method, if the type has one, so the type can
 * register transforms or read-only names against bindings that already exist. DbToModel fills each
 * writable member from a same-named column when the statement has that column. ModelToDb writes
 * each readable member into a same-named parameter, with callbacks around both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Welnenix.DataAccessLayer;

namespace LibCLR
{
	public class DbBinder
	{
		/// <summary>
		/// One mapped member: a null ModelGetter means the member is never saved to the database,
		/// and a null ModelSetter means it is never loaded from it.
		/// </summary>
		private class Binding
		{
			public string MemberName;
			public MemberInfo ModelGetter, ModelSetter;
			public Func<object, object> DbToModelTransform;
			public Func<object, object> ModelToDbTransform;
			public Type MemberType;

			public Binding(string memberName, MemberInfo modelGetter, MemberInfo modelSetter, Type memberType)
			{
				MemberName = memberName;
				ModelGetter = modelGetter;
				ModelSetter = modelSetter;
				MemberType = memberType;
			}

			/// <summary>
			/// The transform is applied after the raw value is read, so it receives the member's
			/// own type and returns what goes into the parameter.
			/// </summary>
			public object GetModelVal(object data, bool transform)
			{
				object val = null;
				if (ModelGetter.MemberType == MemberTypes.Field)
				{
					var f = (FieldInfo)ModelGetter;
					val = f.GetValue(data);
				}
				else if (ModelGetter.MemberType == MemberTypes.Property)
				{
					var p = (PropertyInfo)ModelGetter;
					val = p.GetValue(data, null);
				}
				else throw new NotImplementedException();

				if (transform && ModelToDbTransform != null)
					val = ModelToDbTransform(val);

				return val;
			}

			/// <summary>
			/// The transform runs before assignment, so it must return a value the field or
			/// property can hold; otherwise the reflection SetValue call throws.
			/// </summary>
			public void SetModelVal(object data, object val, bool transform)
			{
				if (transform && DbToModelTransform != null)
					val = DbToModelTransform(val);

				if (ModelSetter.MemberType == MemberTypes.Field)
				{
					var f = (FieldInfo)ModelSetter;
					f.SetValue(data, val);
				}
				else if (ModelSetter.MemberType == MemberTypes.Property)
				{
					var p = (PropertyInfo)ModelSetter;
					p.SetValue(data, val, null);
				}
				else throw new NotImplementedException();
			}

			public virtual bool ModelReadable()
			{
				return ModelGetter != null;
			}

			public virtual bool ModelWriteable()
			{
				return ModelSetter != null;
			}

			/// <summary>
			/// A member whose name is not a field of the current row is left unchanged rather than
			/// cleared.
			/// </summary>
			public void DbToModel(DbStmt src, object data)
			{
				if (ModelSetter != null)
				{
					if (src.HasFld(MemberName))
					{
						var val = src.O(MemberName);
						SetModelVal(data, val, true);
					}
				}
			}

			/// <summary>
			/// An existing parameter is overwritten rather than added again, so the same statement
			/// can be filled more than once.
			/// </summary>
			public void SaveToDb(object data, DbStmt dest)
			{
				if (ModelGetter != null)
				{
					var val = GetModelVal(data, true);
					if (dest.HasPar(MemberName))
						dest.SetPar(MemberName, val);
					else
						dest.AddPar(MemberName, val);
				}
			}
		}

		public Action<object> OnLoadedToModel;
		public Action<object> OnSavingToDb;
		public Action<DbStmt> OnSavedToDb;

		private Dictionary<string, Binding> Bindings = new Dictionary<string, Binding>();

		private object Data;

		/// <summary>
		/// Created lazily and kept across CreateBindings, so a name marked here stays excluded from
		/// saving when bindings are rebuilt.
		/// </summary>
		private HashSet<string> ReadOnlyDbFields;

		public DbBinder(object dataObj)
		{
			Data = dataObj;
			CreateBindings();
		}

		/// <summary>
		/// Returns the previous object. A null argument clears all bindings. An object of the same
		/// type reuses the existing bindings, keeping their transforms. Any other type rebuilds the
		/// bindings and runs SetupDbBinder again, which drops transforms set from outside.
		/// </summary>
		public object Rebind(object dataObj)
		{
			object old = Data;

			if (dataObj == null)
			{
				Bindings.Clear();
				Data = null;
				return old;
			}

			if (Data != null && dataObj.GetType() == Data.GetType())
			{
				Data = dataObj;
				return old;
			}

			Data = dataObj;
			CreateBindings();
			return old;
		}

		/// <summary>
		/// Throws for a name with no binding, so it only works after CreateBindings, for example
		/// inside SetupDbBinder. It returns this so calls can be chained.
		/// </summary>
		public DbBinder SetDbToModelTransform(string memberName, Func<object, object> func)
		{
			if (!Bindings.ContainsKey(memberName))
				throw new KeyNotFoundException(string.Format("DbBinder:SetDbToModelTransform - binding for member '{0}' not found", memberName));
			Bindings[memberName].DbToModelTransform = func;
			return this;
		}

		public DbBinder SetModelToDbTransform(string memberName, Func<object, object> func)
		{
			if (!Bindings.ContainsKey(memberName))
				throw new KeyNotFoundException(string.Format("DbBinder:SetModelToDbTransform - binding for member '{0}' not found", memberName));
			Bindings[memberName].ModelToDbTransform = func;
			return this;
		}

		public void DbToModel(DbStmt src)
		{
			foreach (var binding in Bindings)
				if (binding.Value.ModelWriteable())
					binding.Value.DbToModel(src, Data);
			// Runs once after all members are set, so the handler sees the fully loaded object.
			if (OnLoadedToModel != null)
				OnLoadedToModel(Data);
		}

		/// <summary>
		/// Always returns true. OnSavingToDb runs before any member is read, so it can adjust the
		/// object first.
		/// </summary>
		public bool ModelToDb(DbStmt dest)
		{
			if (OnSavingToDb != null)
				OnSavingToDb(Data);

			foreach (var binding in Bindings)
				if (binding.Value.ModelReadable())
					binding.Value.SaveToDb(Data, dest);

			if (OnSavedToDb != null)
				OnSavedToDb(dest);

			return true;
		}

		public void DbToModelMember(DbStmt src, string name)
		{
			if (!Bindings.ContainsKey(name))
				throw new KeyNotFoundException(string.Format("DbBinder:DbToModelMember - member '{0}' not found", name));
			if (Bindings[name].ModelWriteable())
				Bindings[name].DbToModel(src, Data);
		}

		/// <summary>
		/// Returns true whether or not the member was readable and written.
		/// </summary>
		public bool ModelMemberToDb(string name, DbStmt dest)
		{
			if (!Bindings.ContainsKey(name))
				throw new KeyNotFoundException(string.Format("DbBinder:SaveModelMemberToDb - member '{0}' not found", name));
			if (Bindings[name].ModelReadable())
			{
				Bindings[name].SaveToDb(Data, dest);
				return true;
			}
			return true;
		}

		/// <summary>
		/// Takes effect on an existing binding at once by removing its getter, and is also recorded
		/// so later rebuilds skip the getter.
		/// </summary>
		public void SetReadOnlyDbField(string name)
		{
			if (ReadOnlyDbFields == null)
				ReadOnlyDbFields = new HashSet<string>();

			ReadOnlyDbFields.Add(name);
			if (Bindings.ContainsKey(name))
				Bindings[name].ModelGetter = null;
		}

		private void CreateBindings()
		{
			Bindings.Clear();

			if (Data == null)
				return;

			// Only properties and fields get bindings. Properties need CanRead or CanWrite, while
			// fields are always readable and writable unless readonly.
			foreach (var m in Data.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
			{
				MemberInfo getter = null;
				MemberInfo setter = null;
				Type memberType = null;

				if (m.MemberType == MemberTypes.Property)
				{
					PropertyInfo p = (PropertyInfo)m;
					if (p.CanRead && (ReadOnlyDbFields == null || !ReadOnlyDbFields.Contains(m.Name)))
					{
						getter = m;
						memberType = p.PropertyType;
					}
					if (p.CanWrite)
					{
						setter = m;
						memberType = p.PropertyType;
					}
				}
				else if (m.MemberType == MemberTypes.Field)
				{
					FieldInfo f = (FieldInfo)m;
					if (!f.IsInitOnly)
						setter = m;
					if (ReadOnlyDbFields == null || !ReadOnlyDbFields.Contains(m.Name))
						getter = m;
					memberType = f.FieldType;
				}
				else continue;

				Bindings.Add(m.Name, new Binding(m.Name, getter, setter, memberType));
			}

			// Looked up after all bindings are added, so the setup method can refer to them. A
			// static method is invoked with no instance.
			MethodInfo setup = Data.GetType().GetMethod("SetupDbBinder", new Type[] { typeof(DbBinder) });
			if (setup != null)
				setup.Invoke(setup.IsStatic ? null : Data, new object[] { this });
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LibCLR
{
   // Object that binds GUI controls to member variables of a data object
   // - just name the controls to match the member names of the data object
   //  (Un-needed controls or members are ignored.)
   // - when loading controls from the data, LoadToCtls(critter) looks up the binding and loads
   //    critter.Crtr into the control named Crtr, etc.
   // - when saving controls to the data obj, SaveToModel(critter) performs reverse process.
   // - using an instance here, rather than static methods allows custom binding rules.
   class GuiBinder
   {
      /// <summary>
      /// Bindings are built at once from dataObj's public fields and properties, so transforms can
      /// only be set after construction returns.
      /// </summary>
      public GuiBinder(Control parent, object dataObj, bool showErrors = false) // ctor
      {
         Parent = parent;
         Data = dataObj;
         ShowErrors = showErrors;
         CreateBindings();
      }

      /// <summary>
      /// Returns the previously bound object. Null drops every binding. A different type rebuilds
      /// them and loses earlier transforms and SkipReadOnlyCtls settings, apart from what
      /// SetupGuiBinder sets again.
      /// </summary>
      public object Rebind(object dataObj)  // changes the bound object
      {
         object oldData = Data;
         if (dataObj == null)
         {
            Bindings.Clear();
            Data = null;
            return oldData;  // nothing left to bind or rebind to
         }
         // With the same type, members and controls are unchanged, so the existing bindings and
         // transforms carry over to the new object.
         if (Data != null && dataObj.GetType() == Data.GetType())
            Data = dataObj; // no need to recreate the Bindings
         else
         {
            Data = dataObj;
            CreateBindings();
         }
         return oldData;
      }
      public object Rebind(Control parent, object dataObj)  // changes parent too
      {
         object oldData = Data;
         if (parent != Parent)
         {
            // Clearing Data defeats the same-type shortcut in Rebind, so bindings are rebuilt
            // against the new parent's controls.
            Data = null;   // force Data update
            Parent = parent;
         }
         Rebind(dataObj);
         return oldData;
      }

      public GuiBinder SetLoadToCtlsTransform(Control ctl, Func<object, object> func)  // by control
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:SetLoadTransform - binding for control '{ctl.Name}' not found");
         Bindings[ctl].LoadToCtlsTransform = func;
         return this;
      }
      public GuiBinder SetLoadToCtlsTransform(string ctlName, Func<object, object> func)  // by control name
      {
         // Controls.Find searches all descendants. The name must match exactly one control, and
         // that control must also have a binding.
         Control[] ctls = Parent.Controls.Find(ctlName, true);
         if (ctls == null || ctls.Length == 0)
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:SetLoadTransform - control '{ctlName}' not found");
         if (ctls.Length > 1)
            throw new AmbiguousMatchException($"{nameof(GuiBinder)}:SetLoadTransform - ambiguous control '{ctlName}'");
         return SetLoadToCtlsTransform(ctls[0], func);
      }
      public GuiBinder SetSaveToModelTransform(Control ctl, Func<object, object> func)  // by control
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:SetSaveTransform - binding for control '{ctl.Name}' not found");
         Bindings[ctl].SaveToModelTransform = func;
         return this;
      }
      public GuiBinder SetSaveToModelTransform(string ctlName, Func<object, object> func)  // by control name
      {
         Control[] ctls = Parent.Controls.Find(ctlName, true);
         if (ctls == null || ctls.Length == 0)
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:SetSaveTransform - control '{ctlName}' not found");
         if (ctls.Length > 1)
            throw new AmbiguousMatchException($"{nameof(GuiBinder)}:SetSaveTransform - ambiguous control '{ctlName}'");
         return SetSaveToModelTransform(ctls[0], func);
      }
      /// <summary>
      /// With no controls given, the setting goes to every current binding. Only text box bindings
      /// act on it.
      /// </summary>
      public GuiBinder SkipReadOnlyCtls(bool skip, params Control[] ctls)
      {
         if (ctls.Length == 0)
            foreach (KeyValuePair<Control, Binding> b in Bindings)
               b.Value.SkipReadOnlyCtls = skip;
         else
            foreach (Control ctl in ctls)
            {
               if (!Bindings.ContainsKey(ctl))
                  throw new KeyNotFoundException($"{nameof(GuiBinder)}:SkipReadOnly - binding for control '{ctl.Name}' not found");
               Bindings[ctl].SkipReadOnlyCtls = skip;
            }
         return this;
      }

      // "normal" methods
      public void LoadToCtls(object data = null)  // model to GUI
      {
         // A null argument means the bound object, so null itself can never be loaded.
         if (data == null)
            data = Data;
         if (OnLoadingToCtls != null)
            OnLoadingToCtls(data);
         foreach (KeyValuePair<Control, Binding> b in Bindings)
            if (b.Value.ModelReadable())
               b.Value.LoadCtl(data);  
         if (OnLoadedToCtls != null)
            OnLoadedToCtls(data);
      }
      /// <summary>
      /// Nothing is written until PreValidate, every writable binding's Validate and PostValidate
      /// all pass, so a rejected save leaves the model untouched.
      /// </summary>
      public bool SaveToModel(object data = null)   // GUI to model
      {
         if (data == null)
            data = Data;
         // a. callbacks here too
         if (PreValidate != null && !PreValidate(data))
            return false;
         // b. before saving anything, all types must validate
         foreach (KeyValuePair<Control, Binding> b in Bindings)
            if (b.Value.ModelWriteable() && !b.Value.Validate(data))
            {
               // Only the first invalid control is reported and focused, and the message does not
               // say which value failed.
               if (ShowErrors)
               {
                  MessageBox.Show("Invalid value", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                  b.Value.Ctl.Focus();
               }
               return false;
            }
         // c. callbacks here, before saving anythng
         if (PostValidate != null && !PostValidate(data))
            return false;
         if (OnSavingToModel != null)
            OnSavingToModel(data);
         foreach (KeyValuePair<Control, Binding> b in Bindings)
            if (b.Value.ModelWriteable())
               b.Value.SaveCtl(data);
         if (OnSavedToModel != null)
            OnSavedToModel(data);
         return true;
      }

      // single control loading
      public void LoadCtl(Control ctl)  // model to single control, throws on atypical control type
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:Load - member '{ctl.Name}' not found");
         // Single-control calls always use the bound object.
         if (Bindings[ctl].ModelReadable())
            Bindings[ctl].LoadCtl(Data);   // throws on atypical control type
      }
      public bool SaveCtl(Control ctl)  // single control to model, throws on atypical control type
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:Save - member '{ctl.Name}' not found");
         if (Bindings[ctl].ModelWriteable())
         {
            if (!Bindings[ctl].Validate(Data))
               return false;
            Bindings[ctl].SaveCtl(Data);  // throws on atypical control type
            return true;
         }
         // A binding with no setter counts as a successful save.
         return true;   // ignore
      }

      // "low-level" access to model
      public object GetCtlValue(Control ctl)
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:GetValue - member '{ctl.Name}' not found");
         // Both low-level accessors bypass the transforms, so values are in the model's form
         // rather than the control's.
         return Bindings[ctl].GetModelVal(Data, transform: false);
      }
      public void SetCtlValue(Control ctl, object val)
      {
         if (!Bindings.ContainsKey(ctl))
            throw new KeyNotFoundException($"{nameof(GuiBinder)}:SetValue - member '{ctl.Name}' not found");
         Bindings[ctl].SetModelVal(Data, val, transform: false);
      }

      // Data members
      public Func<object, bool> PreValidate;      // a. called before validation, false cancels the save
      public Func<object, bool> PostValidate;     // c. called after validation, false cancels the save
      public Action<object> OnLoadingToCtls;      // called before loading the controls
      public Action<object> OnLoadedToCtls;       // called after loading the controls
      public Action<object> OnSavingToModel;      // called before saving to the model
      public Action<object> OnSavedToModel;       // called after saving to the model

      // private members
      private Dictionary<Control, Binding> Bindings = new Dictionary<Control, Binding>();
      private object Data;
      private Control Parent;
      private bool ShowErrors;

      /// <summary>
      /// Fields are always readable and writable unless readonly; properties follow CanRead and
      /// CanWrite. Static members are included, and methods are skipped.
      /// </summary>
      private void CreateBindings()
      {
         Bindings.Clear();
         if (Data == null)
            return;
         foreach (MemberInfo mi in Data.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
         {
            MemberInfo getter = null;
            MemberInfo setter = null;
            if (mi.MemberType == MemberTypes.Property)
            {
               PropertyInfo pi = (PropertyInfo)mi;
               if (pi.CanRead)
                  getter = mi;
               if (pi.CanWrite)
                  setter = mi;
            }
            else if (mi.MemberType == MemberTypes.Field)
            {
               FieldInfo fi = (FieldInfo)mi;
               if (!fi.IsInitOnly)
                  setter = mi;
               getter = mi;
            }
            else
               continue;
            // The first depth-first match wins, so of two controls sharing a name only the first
            // is bound.
            Control ctl = FindControl(Parent, mi.Name);
            if (ctl == null)
               continue;
            Binding bind = null;
            // Types are compared exactly, so a control derived from one of these types gets no
            // binding.
            if (ctl.GetType() == typeof(TextBox))
               bind = new TextBoxBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(Label))
               bind = new LabelBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(DateTimePicker))
               bind = new DatePickerBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(ComboBox))
               bind = new ComboBoxBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(CheckBox))
               bind = new CheckBoxBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(RadioButton))
               bind = new RadioButtonBinding(ctl, getter, setter);
            else if (ctl.GetType() == typeof(NumericUpDown))
               bind = new NumericUpDownBinding(ctl, getter, setter);
            // Dictionary.Add throws if a second member resolves to the same control.
            if (bind != null)
               Bindings.Add(ctl, bind);
         }
         // to finalize
         MethodInfo setup = Data.GetType().GetMethod("SetupGuiBinder", new Type[] { typeof(GuiBinder) });
         // A SetupGuiBinder(GuiBinder) method on the data type runs after every rebuild, so
         // transforms it sets survive a rebuild.
         if (setup != null)
            setup.Invoke(setup.IsStatic ? null : Data, new object[] { this });
      }
      /// <summary>
      /// Searches the children, not parent itself, and covers each child's subtree before the next
      /// sibling.
      /// </summary>
      private static Control FindControl(Control parent, string name)  // recursive for child controls
      {
         foreach (Control ctl in parent.Controls)
         {
            if (ctl.Name == name)
               return ctl;
            Control foundCtl = FindControl(ctl, name);
            if (foundCtl != null)
               return foundCtl;
         }
         return null;
      }

      // abstract base type of all bindings
      abstract class Binding
      {
         // abstract methods
         public abstract void LoadCtl(object data);   // model to control (after LoadToCtls transform if present)
         public abstract void SaveCtl(object data);   // control to model (after SaveToModel transform if present)
         public abstract bool Validate(object data);  // used before saving to determine if control value is valid

         // common base data/methods
         public Binding(Control ctl, MemberInfo getter, MemberInfo setter)  // ctor
         {
            Ctl = ctl;
            ModelGetter = getter;
            ModelSetter = setter;
         }
         public object GetModelVal(object data, bool transform = true)  // if transform and present, use LoadToCtlsTransform, etc
         {
            object val;
            if (ModelGetter.MemberType == MemberTypes.Field)
               val= ((FieldInfo)ModelGetter).GetValue(data);
            else if (ModelGetter.MemberType == MemberTypes.Property)
               val = ((PropertyInfo)ModelGetter).GetValue(data, null);
            else
               throw new NotImplementedException();
            // The control code sees the transformed value, so a load transform must return the
            // type that binding casts to, e.g. int for a ComboBox.
            if (transform && LoadToCtlsTransform != null)
               val = LoadToCtlsTransform(val);
            return val;
         }
         public void SetModelVal(object data, object val, bool transform = true)   // if transform and present, use SaveToModelTransform, etc
         {
            // The save transform runs first, turning the control value into the member's type
            // before the reflection write.
            if (transform && SaveToModelTransform != null)
               val = SaveToModelTransform(val);
            if (ModelSetter.MemberType == MemberTypes.Field)
               ((FieldInfo)ModelSetter).SetValue(data, val);
            else if (ModelSetter.MemberType == MemberTypes.Property)
               ((PropertyInfo)ModelSetter).SetValue(data, val, null);
            else
               throw new NotImplementedException();
         }
         public virtual bool ModelReadable()     // true if there's a getter
         {
            return ModelGetter != null;
         }
         public virtual bool ModelWriteable()     // true if there's a setter
         {
            return ModelSetter != null;
         }
         public bool ValidationError(string errMsg)  // utility to show error
         {
            MessageBox.Show(errMsg, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Ctl.Focus();
            return false;
         }

         // data members
         public Control Ctl;                  // bound GUI control
         public MemberInfo ModelGetter;       // model member (Field or Property)
         public MemberInfo ModelSetter;       // model member (Field or Property))
         public Func<object, object> LoadToCtlsTransform = null;
         public Func<object, object> SaveToModelTransform = null;
         public bool SkipReadOnlyCtls = false;
      }
      // string to text box
      class TextBoxBinding : Binding
      {
         public TextBoxBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         TextBox Ctl => (TextBox)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            // int.MinValue and decimal.MinValue mark an empty value and load as a blank box. A
            // List<string> loads as text joined with ", ".
            object dataVal = GetModelVal(data);
            if (dataVal is List<string>)
            {
               string s = "";
               foreach (string item in (List<string>)dataVal)
                  s += (s == "" ? "" : ", ") + item;
               dataVal = s;
            }
            else if (dataVal is decimal)
               dataVal = ((decimal)dataVal == decimal.MinValue ? "" : ((decimal)dataVal).ToString("N"));
            else if (dataVal is int)
               dataVal = ((int)dataVal == int.MinValue ? "" : dataVal.ToString());
            else
               dataVal = dataVal?.ToString();
            Ctl.Text = (string)dataVal;
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            // The untransformed model value chooses the parse, and a null string member falls
            // through to the plain-text branch.
            object dataVal = GetModelVal(data, transform:false);
            if (dataVal is List<string>)
            {
               ((List<string>)dataVal).Clear();
               // The list is cleared and refilled in place, with no setter call and no save
               // transform. "a, ,b" becomes ["a", "b"], and a comma inside an item cannot
               // round-trip.
               string[] strings = Ctl.Text.Split(',');
               foreach (string s in strings)
               {
                  string t = s.Trim();
                  if (t != "")
                     ((List<string>)dataVal).Add(t);
               }
            }
            else if (dataVal is decimal)
            {
               // "N" rounds to the culture's decimal digits and adds group separators, which
               // decimal.Parse accepts. In en-US, 1234.567 loads as "1,234.57" and saves back as
               // 1234.57.
               decimal val = (Ctl.Text.Trim() == "" ? decimal.MinValue : decimal.Parse(Ctl.Text.Trim()));
               SetModelVal(data, val);
            }
            else if (dataVal is int)
            {
               // A blank box saves int.MinValue, the same empty marker that loads back as blank.
               int val = (Ctl.Text.Trim() == "" ? int.MinValue : int.Parse(Ctl.Text.Trim()));
               SetModelVal(data, val);
            }
            else 
               SetModelVal(data, Ctl.Text);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            // This mirrors SaveCtl's parsing, so the Parse calls there do not throw after a
            // passing Validate. For an int member, "12.5" fails.
            object dataVal = GetModelVal(data, transform: false);
            if (dataVal is decimal)
            {
               if (Ctl.Text.Trim() == "")
                  return true;
               if (!decimal.TryParse(Ctl.Text.Trim(), out _))
                  return false;
            }
            else if (dataVal is int && Ctl.Text.Trim() != "" && !int.TryParse(Ctl.Text.Trim(), out _))
               return false;
            return true;
         }
         public override bool ModelWriteable()  // skips ReadOnly text boxes if requested
         {
            // A read-only box is still saved unless SkipReadOnlyCtls is set for it.
            return base.ModelWriteable() && (!SkipReadOnlyCtls || !Ctl.ReadOnly);
         }
      } 
      // string to label
      class LabelBinding : Binding
      {
         public LabelBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         Label Ctl => (Label)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            string txt = GetModelVal(data)?.ToString();
            Ctl.Text = txt;
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            // SaveToModel writes label text back as well, so a label bound to a writable member
            // that is neither null nor a string makes it throw.
            object dataVal = GetModelVal(data, transform:false);
            if (dataVal != null && !(dataVal is string))
               throw new Exception($"{nameof(LabelBinding)} - '{Ctl.Name}' is not a string type");
            SetModelVal(data, Ctl.Text);
         }
         public override bool Validate(object data)   // used before saving to determine if control value is possible
         {
            return true;
         }
      }
      // DateTime to DateTimePicker
      class DatePickerBinding : Binding
      {
         public DatePickerBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         {}
         DateTimePicker Ctl => (DateTimePicker)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            DateTime dataVal = (DateTime)GetModelVal(data);
            // DateTime.MinValue means no date. With a check box it shows unchecked; without one it
            // shows today, and the next save writes today's date.
            if (Ctl.ShowCheckBox && dataVal == DateTime.MinValue)
            {
               Ctl.Value = DateTime.Now;
               Ctl.Checked = false;
            }
            else
            {
               Ctl.Value = dataVal == DateTime.MinValue ? DateTime.Now : dataVal;
               Ctl.Checked = true;
            }
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            DateTime val;
            // An unchecked box saves DateTime.MinValue, the no-date marker.
            if (Ctl.ShowCheckBox && !Ctl.Checked)
                val = DateTime.MinValue;
            else
            {
                val = Ctl.Value;
                // Short format drops the time part, so a value at 14:30 saves as midnight of the
                // same day.
                if (Ctl.Format == DateTimePickerFormat.Short)
                {
                   if (val.Hour != 0 || val.Minute != 0 || val.Second != 0) // truncate
                      val = new DateTime(val.Year, val.Month, val.Day);
                }
            }
            SetModelVal(data, val);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            return true;
         }
      }
      // int to ComboBox
      class ComboBoxBinding : Binding
      {
         public ComboBoxBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         ComboBox Ctl => (ComboBox)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            // The model int is the item index, and an index past the end shows no selection.
            // SelectedIndex rejects values below -1, so -1 is the lowest index that loads.
            int idx = (int)GetModelVal(data);
            Ctl.SelectedIndex = (idx < Ctl.Items.Count ? idx : -1);
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            // No selection saves -1.
            SetModelVal(data, Ctl.SelectedIndex);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            return true;
         }
      }
      // bool to CheckBox
      class CheckBoxBinding : Binding
      {
         public CheckBoxBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         CheckBox Ctl => (CheckBox)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            // The unboxing cast needs a bool after the load transform; any other type throws
            // InvalidCastException.
            bool check = (bool)GetModelVal(data);
            Ctl.Checked = check;
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            SetModelVal(data, Ctl.Checked);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            return true;
         }
      }
      // bool to RadioButton
      class RadioButtonBinding : Binding
      {
         public RadioButtonBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         RadioButton Ctl => (RadioButton)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            bool check = (bool)GetModelVal(data);
            Ctl.Checked = check;
         }
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            SetModelVal(data, Ctl.Checked);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            return true;
         }
      }
      // decimal or int to NumerUpDown
      class NumericUpDownBinding : Binding
      {
         public NumericUpDownBinding(Control ctl, MemberInfo getter, MemberInfo setter) : base(ctl, getter, setter)
         { }
         NumericUpDown Ctl => (NumericUpDown)base.Ctl;
         public override void LoadCtl(object data)  // model to control (after LoadToCtls transform if present)
         {
            object val = GetModelVal(data);
            // Only decimal and int load, and Value throws if the number lies outside
            // Minimum..Maximum.
            if (val.GetType() == typeof(decimal))
               Ctl.Value = (decimal)val;
            else if (val.GetType() == typeof(int))
               Ctl.Value = (int)val;
            else
               throw new NotImplementedException($"{nameof(GuiBinder)}:{nameof(NumericUpDownBinding)}:Load - unhandled value type " + val.GetType().Name);
         }
         Type ValType;  // member type, saved on first use
         public override void SaveCtl(object data)   // control to model (after SaveToModel transform if present)
         {
            // The member type is looked up once from the first saved object's type and reused for
            // every later save.
            if (ValType == null)
               ValType = MemberAccess.GetMemberType(data.GetType(), Ctl.Name);
            if (ValType == null)
               throw new Exception($"{nameof(GuiBinder)}:{nameof(NumericUpDownBinding)}:Save - can't find member '{Ctl.Name}'");
            // An int member gets the value truncated, so 2.7 saves as 2; a value beyond int's
            // range throws OverflowException.
            if (ValType == typeof(decimal))
               SetModelVal(data, Ctl.Value);
            else if (ValType == typeof(int))
               SetModelVal(data, (int)Ctl.Value);
            else
               throw new NotImplementedException($"{nameof(GuiBinder)}:{nameof(NumericUpDownBinding)}:Save - unhandled value type " + data.GetType().Name);
         }
         public override bool Validate(object data)  // used before saving to determine if control value is possible
         {
            return true;
         }
      }
   }
   // Given an object and member name, get or set the member's value
   // - handles Field, Property and parameterless Method members.
   // - throws KeyNotFoundException if not found
   static class MemberAccess
   {
      /// <summary>
      /// The first readable member of that name wins; write-only properties and methods with
      /// parameters or a void return are passed over. As an extension method it needs a non-null
      /// obj.
      /// </summary>
      public static object Get(this object obj, string memberName)
      {
         // 1. test obj members
         BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
         foreach (MemberInfo mi in obj.GetType().GetMember(memberName, MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, flags))
         {
            if (mi.MemberType == MemberTypes.Field)
            {
               FieldInfo fi = (FieldInfo)mi;
               return fi.GetValue(obj);
            }
            else if (mi.MemberType == MemberTypes.Property)
            {
               PropertyInfo pi = (PropertyInfo)mi;
               if (pi.CanRead)
                  return pi.GetValue(obj, null);
            }
            else if (mi.MemberType == MemberTypes.Method)
            {
               MethodInfo mti = (MethodInfo)mi;
               if (mti.GetParameters().Length == 0 && mti.ReturnType != typeof(void))
                  return mti.Invoke(obj, null);
            }
         }
         // 5. note error
         throw new KeyNotFoundException($"{nameof(MemberAccess)}:{nameof(MemberAccess.Get)} - '{memberName}' not found in type '{obj.GetType().Name}'");
      }
      /// <summary>
      /// The counterpart of Get: any public field, a writable property, or a void method of one
      /// parameter takes the value.
      /// </summary>
      public static void Set(object obj, string memberName, object val)
      {
         // 1. test obj members
         BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
         foreach (MemberInfo mi in obj.GetType().GetMember(memberName, MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, flags))
         {
            if (mi.MemberType == MemberTypes.Field)
            {
               FieldInfo fi = (FieldInfo)mi;
               fi.SetValue(obj, val);
               return;
            }
            else if (mi.MemberType == MemberTypes.Property)
            {
               PropertyInfo pi = (PropertyInfo)mi;
               if (pi.CanWrite)
               {
                  pi.SetValue(obj, val, null);
                  return;
               }
            }
            else if (mi.MemberType == MemberTypes.Method)
            {
               MethodInfo mti = (MethodInfo)mi;
               if (mti.GetParameters().Length == 1 && mti.ReturnType == typeof(void))
               {
                  mti.Invoke(obj, new object[] { val });
                  return;
               }
            }
         }
         // 5. note error
         throw new KeyNotFoundException($"{nameof(MemberAccess)}:{nameof(MemberAccess.Set)} - '{memberName}' not found in type '{obj.GetType().Name}'");
      }
      /// <summary>
      /// Counts only members Get can read, so a write-only property reports false.
      /// </summary>
      public static bool HasMember(this object obj, string memberName)  // test if obj type includes named member
      {
         BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
         return obj.GetType().GetMember(memberName, MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, flags)
                                .Any(mi => mi.MemberType == MemberTypes.Field ||
                                           mi.MemberType == MemberTypes.Property && ((PropertyInfo)mi).CanRead ||
                                           mi.MemberType == MemberTypes.Method && ((MethodInfo)mi).GetParameters().Length == 0 && ((MethodInfo)mi).ReturnType != typeof(void));
      }
      /// <summary>
      /// Throws rather than returning null when no readable member matches.
      /// </summary>
      public static Type GetMemberType(Type type, string memberName)  // test if type includes named member, return type
      {
         BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public;
         foreach (MemberInfo mi in type.GetMember(memberName, MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, flags))
         {
            if (mi.MemberType == MemberTypes.Field)
               return ((FieldInfo)mi).FieldType;
            if (mi.MemberType == MemberTypes.Property && ((PropertyInfo)mi).CanRead)
               return ((PropertyInfo)mi).PropertyType;
            if (mi.MemberType == MemberTypes.Method && ((MethodInfo)mi).GetParameters().Length == 0 && ((MethodInfo)mi).ReturnType != typeof(void))
               return ((MethodInfo)mi).ReturnType;
         }
         throw new KeyNotFoundException($"{nameof(MemberAccess)}:{nameof(GetMemberType)} - '{memberName}' not found in type '{type.Name}'");
      }

      public static int CompareFields(object row1, object row2, string memberName, bool ascending)
      {
         object field1 = Get(row1, memberName);
         object field2 = Get(row2, memberName);
         // Both values must be IComparable, and a null field1 throws NullReferenceException.
         int compare = ((IComparable)field1).CompareTo(field2);   // throws if not comparable object
         // Descending order just negates the comparison.
         return (ascending ? compare : -compare);
      }
   }
}

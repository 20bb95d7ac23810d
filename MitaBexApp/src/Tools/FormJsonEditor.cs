/*
 * Edits JSON documents as a tree. Each node's Tag holds an ItemInfo with its kind and value, and a
 * JSON null has no ItemInfo at all. ParseJson turns a Json value into nodes, and JsonParse walks
 * the nodes back into Json when saving. Clicking a node records it in _crrNode, which the add,
 * remove and property-grid handlers all work on. The only "modified" state is a "[*]" prefix on
 * the window title: MarkModified sets it, Save and SaveAs clear it, and FormJsonEditor_FormClosing
 * reads it.
 */
using MitaBex.Controls;
using MitaBex.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MitaBex.App.Tools
{
	public partial class FormJsonEditor : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		/// <summary>
		/// Each value matches an index in the icons image list, so UpdateTreeNode casts Type
		/// straight to an image index. Index 6, the null icon, has no member here. Each typed array
		/// sits 7 above its element kind, so ObjectArray + (int)Int gives 7 + 3 = 10, IntArray.
		/// </summary>
		internal enum ItemType
		{
			Object = 0,
			Array = 1,
			Bool = 2,
			Int = 3,
			Float = 4,
			String = 5,
			ObjectArray = 7,
			ArrayArray = 8,
			BoolArray = 9,
			IntArray = 10,
			FloatArray = 11,
			StringArray = 12,
		}

		/// <summary>
		/// Label colours for tree nodes, picked by kind in UpdateTreeNode. NullColor is used only
		/// for nodes without an ItemInfo.
		/// </summary>
		static Color StructuredColor = Color.FromArgb(0, 33, 44);
		static Color BoolColor = Color.FromArgb(211, 78, 1);
		static Color IntColor = Color.FromArgb(0, 33, 44);
		static Color FloatColor = Color.FromArgb(102, 117, 197);
		static Color StringColor = Color.FromArgb(0, 142, 212);
		static Color NullColor = Color.FromArgb(145, 161, 161);

		/// <summary>
		/// These mirror the icons list order set in InitializeComponent, and match the ItemType
		/// values. Only index 6 is used here, as the literal in ParseJson.
		/// </summary>
		const int IDX_OBJECT = 0;
		const int IDX_ARRAY = 1;
		const int IDX_BOOL = 2;
		const int IDX_INT = 3;
		const int IDX_FLOAT = 4;
		const int IDX_STRING = 5;
		const int IDX_NULL = 6;
		const int IDX_OBJECT_ARRAY = 7;
		const int IDX_ARRAY_ARRAY = 8;
		const int IDX_BOOL_ARRAY = 9;
		const int IDX_INT_ARRAY = 10;
		const int IDX_FLOAT_ARRAY = 11;
		const int IDX_STRING_ARRAY = 12;

		/// <summary>
		/// The object shown in the property grid for one tree node. It holds the node's name, kind
		/// and boxed value.
		/// </summary>
		internal class ItemInfo
		{
			/// <summary>
			/// Shows only the value property that fits Type, and hides Name when it is empty or
			/// starts with '[' (array elements). For Object and array kinds, all four value
			/// properties are hidden.
			/// </summary>
			public void UpdateBrowsability()
			{
				SetBrowsable("IntValue", this.Type == ItemType.Int);
				SetBrowsable("BoolValue", this.Type == ItemType.Bool);
				SetBrowsable("StringValue", this.Type == ItemType.String);
				SetBrowsable("FloatValue", this.Type == ItemType.Float);
				SetBrowsable("Name", Name != "" && Name[0] != '[');
			}
			/// <summary>
			/// Uses reflection to overwrite the private "browsable" field of the BrowsableAttribute
			/// on the type's property descriptor, not on this instance. That is why the flag is
			/// reapplied for each item before it goes into the grid.
			/// </summary>
			private void SetBrowsable(string property, bool browsable)
			{
				System.ComponentModel.PropertyDescriptor descriptor = System.ComponentModel.TypeDescriptor.GetProperties(this.GetType())[property];
				var attr = descriptor.Attributes[typeof(System.ComponentModel.BrowsableAttribute)] as System.ComponentModel.BrowsableAttribute;
				FieldInfo isBrowsable = attr.GetType().GetField("browsable", BindingFlags.NonPublic | BindingFlags.Instance);
				isBrowsable.SetValue(attr, browsable);
			}

			#region Properties
			/// <summary>
			/// RefreshProperties.All makes the grid query the properties again after an edit.
			/// </summary>
			[System.ComponentModel.Category("Value")]
			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
			public long IntValue
			{
				get
				{
					try
					{
						// Unboxes _value as a long. A null value gives 0. A value boxed as another
						// type, such as a double or the List or Dictionary of a container, throws
						// and is caught, so the getter returns 0.
						return (long?)(_value ?? (object)0) ?? 0;
					}
					catch (Exception)
					{
						return 0;
					}
				}
				// The setter stores the value whatever Type is. The getter of another kind would
				// then hit the cast failure and return its default.
				set { _value = value; }
			}

			[System.ComponentModel.Category("Value")]
			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
			public bool BoolValue
			{
				get
				{
					try
					{
						// Same pattern as IntValue: null, or a value that is not a boxed bool,
						// reads as false.
						return (bool?)(_value ?? (object)false) ?? false;
					}
					catch (Exception)
					{
						return false;
					}
				}
				set { _value = value; }
			}

			[System.ComponentModel.Category("Value")]
			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
			public string StringValue
			{
				get
				{
					try
					{
						// A non-string value fails the cast and reads as "".
						return (string)(_value ?? "");
					}
					catch (Exception)
					{
						return "";
					}
				}
				set { _value = value; }
			}

			[System.ComponentModel.Category("Value")]
			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
			public double FloatValue
			{
				get
				{
					try
					{
						// Unboxes exactly a double. A long stored here would throw and read as 0.
						return (double?)(_value ?? (object)0) ?? 0;
					}
					catch (Exception)
					{
						return 0;
					}
				}
				set { _value = value; }
			}

			/// <summary>
			/// Read-only in the grid. UpdateTreeNode and AfterAddNewItem still change it in code
			/// when an untyped array takes on an element kind.
			/// </summary>
			[System.ComponentModel.Category("Info")]
			[System.ComponentModel.Browsable(true)]
			[System.ComponentModel.ReadOnly(true)]
			[System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
			public ItemType Type { get; set; } = ItemType.Object;

			/// <summary>
			/// For object members this is the JSON key, and JsonParse reads it back from the tree
			/// node's Name. For array elements it holds "[i]".
			/// </summary>
			[System.ComponentModel.Category("Info")]
			[System.ComponentModel.Browsable(true)]
			public string Name { get; set; } = "";

			private object _value = null;

			#endregion

			/// <summary>
			/// value must be null or boxed as exactly the CLR type of its kind (bool, long, double,
			/// string), or the unboxing cast throws. Array and Object get an empty List or
			/// Dictionary. Typed array kinds leave _value null.
			/// </summary>
			public ItemInfo(string name, ItemType type, object value = null)
			{
				this.Type = type;
				this.Name = name;
				this.SetBrowsable("Name", this.Name != "" && !this.Name.StartsWith("["));
				switch (type)
				{
					case ItemType.Bool:
						this._value = (bool)(value ?? false);
						break;
					case ItemType.Int:
						this._value = (long)(value ?? 0);
						break;
					case ItemType.Float:
						this._value = (double)(value ?? 0d);
						break;
					case ItemType.String:
						this._value = (string)(value ?? "");
						break;
					case ItemType.Array:
						this._value = new List<ItemInfo>();
						break;
					case ItemType.Object:
						this._value = new Dictionary<string, ItemInfo>();
						break;
				}
			}

			#region Factory
			/// <summary>
			/// The factories pass values already typed as long and double, which meets the
			/// constructor's exact unboxing rule.
			/// </summary>
			public static ItemInfo CreateBoolItem(string name, bool value) => new ItemInfo(name, ItemType.Bool, value);
			public static ItemInfo CreateIntItem(string name, long value) => new ItemInfo(name, ItemType.Int, value);
			public static ItemInfo CreateFloatItem(string name, double value) => new ItemInfo(name, ItemType.Float, value);
			public static ItemInfo CreateStringItem(string name, string value) => new ItemInfo(name, ItemType.String, value);
			public static ItemInfo CreateArrayItem(string name) => new ItemInfo(name, ItemType.Array, null);
			public static ItemInfo CreateObjectItem(string name) => new ItemInfo(name, ItemType.Object, null);
			#endregion

			#region Helpers
			[System.ComponentModel.Browsable(false)]
			public bool IsBool => this.Type == ItemType.Bool;
			[System.ComponentModel.Browsable(false)]
			public bool IsInt => this.Type == ItemType.Int;
			[System.ComponentModel.Browsable(false)]
			public bool IsFloat => this.Type == ItemType.Float;
			[System.ComponentModel.Browsable(false)]
			public bool IsString => this.Type == ItemType.String;
			[System.ComponentModel.Browsable(false)]
			public bool IsArray => this.Type == ItemType.Array;
			[System.ComponentModel.Browsable(false)]
			public bool IsObject => this.Type == ItemType.Object;
			/// <summary>
			/// Each IsXxxArray is also true for an untyped Array. So an empty array accepts any
			/// element kind until its first element fixes it.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			public bool IsBoolArray => this.IsArray || this.Type == ItemType.BoolArray;
			[System.ComponentModel.Browsable(false)]
			public bool IsIntArray => this.IsArray || this.Type == ItemType.IntArray;
			[System.ComponentModel.Browsable(false)]
			public bool IsFloatArray => this.IsArray || this.Type == ItemType.FloatArray;
			[System.ComponentModel.Browsable(false)]
			public bool IsStringArray => this.IsArray || this.Type == ItemType.StringArray;
			[System.ComponentModel.Browsable(false)]
			public bool IsArrayArray => this.IsArray || this.Type == ItemType.ArrayArray;
			[System.ComponentModel.Browsable(false)]
			public bool IsObjectArray => this.IsArray || this.Type == ItemType.ObjectArray;
			/// <summary>
			/// Covers every typed array kind (values 7 to 12) plus Array, and excludes Object.
			/// </summary>
			[System.ComponentModel.Browsable(false)]
			public bool IsAnyArray => this.IsArray || this.Type >= ItemType.ObjectArray;
			#endregion

			/// <summary>
			/// Writes "Name: value" into the node, with its colour and icon. Containers show "null"
			/// when they have no child nodes, and "(n entries)" otherwise.
			/// </summary>
			public void UpdateTreeNode(TreeNode tree_node)
			{
				string extra = null;
				switch (this.Type)
				{
					case ItemType.Object:
						extra = tree_node.Nodes.Count == 0 ? "null" : $"({tree_node.Nodes.Count} entries)";
						tree_node.ForeColor = StructuredColor;
						break;
					case ItemType.Bool:
						extra = $"{this.BoolValue}";
						tree_node.ForeColor = BoolColor;
						break;
					case ItemType.Int:
						extra = $"{this.IntValue}";
						tree_node.ForeColor = IntColor;
						break;
					case ItemType.Float:
						extra = $"{this.FloatValue}";
						tree_node.ForeColor = FloatColor;
						break;
					case ItemType.String:
						extra = this.StringValue;
						tree_node.ForeColor = StringColor;
						break;
					case ItemType.Array:
					case ItemType.ObjectArray:
					case ItemType.ArrayArray:
					case ItemType.BoolArray:
					case ItemType.IntArray:
					case ItemType.FloatArray:
					case ItemType.StringArray:
						extra = tree_node.Nodes.Count == 0 ? "null" : $"({tree_node.Nodes.Count} entries)";
						tree_node.ForeColor = StructuredColor;
						// An untyped Array with children takes its kind from the first child. For
						// example, a first child of kind Float (4) gives 7 + 4 = 11, FloatArray. A
						// child that is itself any kind of array gives ArrayArray. A first child
						// with a null Tag leaves the kind unchanged.
						if (this.Type == ItemType.Array && tree_node.Nodes.Count > 0)
						{
							var subItem = (ItemInfo)tree_node.Nodes[0].Tag;
							if (subItem != null)
							{
								switch (subItem.Type)
								{
									case ItemType.Bool:
									case ItemType.Int:
									case ItemType.Float:
									case ItemType.String:
									case ItemType.Array:
									case ItemType.Object:
										this.Type = (ItemType)(ItemType.ObjectArray + (int)subItem.Type);
										break;
									case ItemType.ObjectArray:
									case ItemType.ArrayArray:
									case ItemType.BoolArray:
									case ItemType.IntArray:
									case ItemType.FloatArray:
									case ItemType.StringArray:
										this.Type = ItemType.ArrayArray;
										break;
								}
							}
						}
						break;
				}
				tree_node.Text = $"{this.Name}: {extra}";
				// The node key must match Name: AfterAddNewItem finds duplicates by node key, and
				// JsonParse takes object keys from it.
				tree_node.Name = this.Name;
				tree_node.ImageIndex = tree_node.SelectedImageIndex = (int)this.Type;
			}
		}

		/// <summary>
		/// The node last clicked, set only by tree_NodeMouseClick. The add and remove handlers and
		/// property edits act on it. Remove clears it.
		/// </summary>
		TreeNode _crrNode = null;

		public FormJsonEditor()
		{
			InitializeComponent();
			InitBlankTree();
		}

		void InitBlankTree()
		{
			ParseTree(new Json());
		}

		/// <summary>
		/// Recursive. Array elements are named "[0]", "[1]" and so on in order, and object members
		/// take their key. A value of none of the handled kinds keeps item null and becomes a grey
		/// null node with icon 6. On an exception it logs and returns null.
		/// </summary>
		TreeNode ParseJson(string node_name, Json json_node)
		{
			try
			{
				ItemInfo item = null;
				TreeNode tree_node = new TreeNode();
				if (json_node.IsBool)
				{
					item = ItemInfo.CreateBoolItem(node_name, (bool)json_node);
				}
				else if (json_node.IsInt)
				{
					item = ItemInfo.CreateIntItem(node_name, (long)json_node);
				}
				else if (json_node.IsFloat)
				{
					item = ItemInfo.CreateFloatItem(node_name, (double)json_node);
				}
				else if (json_node.IsString)
				{
					item = ItemInfo.CreateStringItem(node_name, (string)json_node);
				}
				else if (json_node.IsArray)
				{
					item = ItemInfo.CreateArrayItem(node_name);
					var n = json_node.Count;
					for (int i = 0; i < n; ++i)
					{
						var sub_node_name = $"[{i}]";
						var sub_json_node = json_node[i];
						tree_node.Nodes.Add(this.ParseJson(sub_node_name, sub_json_node));
					}
				}
				else if (json_node.IsObject)
				{
					item = ItemInfo.CreateObjectItem(node_name);
					var names = json_node.GetKeys();
					foreach (var name in names)
					{
						var value = json_node[name];
						tree_node.Nodes.Add(this.ParseJson(name, value));
					}
				}
				// The children are added before UpdateTreeNode runs, so the "(n entries)" count
				// and the array kind inference see all of them.
				tree_node.Tag = item;
				if (item == null)
				{
					tree_node.SelectedImageIndex = tree_node.ImageIndex = 6;
					tree_node.ForeColor = NullColor;
					tree_node.Name = node_name;
					tree_node.Text = $"{node_name}: null";
				}
				else
				{
					item.UpdateTreeNode(tree_node);
				}
				return tree_node;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
			return null;
		}

		private void ParseTree(Json data)
		{
			this.tree.BeginUpdate();
			this.tree.Nodes.Clear();
			// The top node is always named "ROOT". Save and SaveAs serialize from Nodes[0].
			this.tree.Nodes.Add(this.ParseJson("ROOT", data));
			this.tree.EndUpdate();
		}

		string _path = "";

		public void LoadFile()
		{
			try
			{
				var path = MitaBex.DialogUtils.ShowOpenJsonFileDialog();
				// An empty path means the dialog was cancelled. _path and the title change only
				// after the file has been read, so a failed read keeps the previous document.
				if (path == "") return;
				var data = Json.ReadFromFile(path);
				this._path = path;
				this.Text = path;
				ParseTree(data);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message);
			}
		}

		private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				// Click handler for either button, so a right-click selects the node before the
				// context menu opens. The enable rules match the container kind: objects accept
				// anything, and arrays only their element kind, or any kind while untyped.
				_crrNode = e.Node;
				if (_crrNode == null) return;
				this.tree.SelectedNode = e.Node;
				ItemInfo item = (ItemInfo)this._crrNode.Tag;
				// A null item, meaning a JSON null node, enables every add. GetCurrentNodeItemInfo
				// later turns that node into an object.
				this.addArrayToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsArrayArray;
				this.addObjectToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsObjectArray;
				this.addBoolToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsBoolArray;
				this.addIntToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsIntArray;
				this.addFloatToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsFloatArray;
				this.addStringToolStripMenuItem.Enabled = item == null || item.IsObject || item.IsStringArray;
				if (item == null) return;
				// Browsability must be set before SelectedObject, because the grid reads the
				// attributes when the object is assigned.
				item.UpdateBrowsability();
				this.pgrid.SelectedObject = item;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		private void expandAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.tree.ExpandAll();
		}

		private void colapseAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.tree.CollapseAll();
		}

		/// <summary>
		/// Holding Ctrl stops a click from expanding or collapsing a node.
		/// </summary>
		private void tree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = (ModifierKeys == Keys.Control);
		}

		private void tree_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			e.Cancel = (ModifierKeys == Keys.Control);
		}

		private void tree_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		private void tree_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		private void tree_KeyDown(object sender, KeyEventArgs e)
		{
		}

		/// <summary>
		/// A null node is turned into an empty Object item under its existing Name on first use.
		/// This lets new members be added to a JSON null.
		/// </summary>
		private ItemInfo GetCurrentNodeItemInfo()
		{
			if (this._crrNode == null) return null;
			if (_crrNode.Tag == null)
			{
				ItemInfo info = ItemInfo.CreateObjectItem(this._crrNode.Name);
				_crrNode.Tag = info;
			}
			return (ItemInfo)_crrNode.Tag;
		}

		/// <summary>
		/// Expects _crrNode's Tag to be set already; AddNewItem does this through
		/// GetCurrentNodeItemInfo. The new node is added before the parent is redrawn, so the entry
		/// count includes it.
		/// </summary>
		private void AfterAddNewItem(ItemInfo new_item)
		{
			ItemInfo item = (ItemInfo)this._crrNode.Tag;
			// The first element of an untyped array fixes its kind. For example, adding an Int (3)
			// gives 3 + 7 = 10, IntArray.
			if (item.IsArray && _crrNode.Nodes.Count == 0) item.Type = (ItemType)((int)new_item.Type + 7);
			// Array elements are named by position, so with 2 existing children the new one
			// becomes "[2]".
			if (item.IsAnyArray) new_item.Name = $"[{_crrNode.Nodes.Count}]";
			var name = new_item.Name;
			int num = 0;
			// The suffix is always added to the base name: if "IntItem" and "IntItem_0" already
			// exist, this tries "IntItem_0", then "IntItem_1".
			while (_crrNode.Nodes.ContainsKey(name))
			{
				name = new_item.Name + string.Format($"_{num++}");
			}
			new_item.Name = name;
			TreeNode tree_node = new TreeNode();
			_crrNode.Nodes.Add(tree_node);
			tree_node.Tag = new_item;
			new_item.UpdateTreeNode(tree_node);
			item.UpdateTreeNode(this._crrNode);
			MarkModified();
		}

		/// <summary>
		/// The item is added only if the property dialog is not cancelled, and the dialog's edits
		/// to new_item are kept. Array elements get an empty name, which also hides Name in the
		/// dialog.
		/// </summary>
		private void AddNewItem(ItemInfo new_item)
		{
			try
			{
				ItemInfo item = this.GetCurrentNodeItemInfo();
				if (item.IsAnyArray) new_item.Name = "";
				new_item.UpdateBrowsability();
				FormObjectProperty dialog = new FormObjectProperty(new_item, new_item.Name, null, false);
				if (dialog.ShowDialog() == DialogResult.Cancel) return;
				AfterAddNewItem(new_item);
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		private void addObjectToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateObjectItem("ObjectItem"));
		}

		private void addArrayToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateArrayItem("ArrayItem"));
		}

		private void addStringToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateStringItem("StringItem", ""));
		}

		private void addFloatToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateFloatItem("FloatItem", 0));
		}

		private void addIntToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateIntItem("IntItem", 0));
		}

		private void addBoolToolStripMenuItem_Click(object sender, EventArgs e)
		{
			AddNewItem(ItemInfo.CreateBoolItem("BoolItem", false));
		}

		/// <summary>
		/// Rebuilds Json from the tree. Scalars become Json by returning them directly. Objects
		/// take their keys from node names, and arrays take their elements in node order. An empty
		/// untyped Array still becomes "[]".
		/// </summary>
		Json JsonParse(TreeNode tree_node)
		{
			ItemInfo item = (ItemInfo)tree_node.Tag;
			if (item == null)
				return Json.Null();
			else if (item.IsBool)
			{
				return item.BoolValue;
			}
			else if (item.IsInt)
			{
				return item.IntValue;
			}
			else if (item.IsFloat)
			{
				return item.FloatValue;
			}
			else if (item.IsString)
			{
				return item.StringValue;
			}
			else if (item.IsObject)
			{
				Json obj = Json.FromString("{}");
				foreach (TreeNode node in tree_node.Nodes)
				{
					var key = node.Name;
					obj[key] = JsonParse(node);
				}
				return obj;
			}
			else if (item.IsAnyArray)
			{
				Json obj = Json.FromString("[]");
				for (int i = 0; i < tree_node.Nodes.Count; ++i)
				{
					obj[i] = JsonParse(tree_node.Nodes[i]);
				}
				return obj;
			}
			return Json.Null();
		}

		public void SaveAs()
		{
			try
			{
				var path = MitaBex.DialogUtils.ShowSaveJsonFileDialog();
				if (path == "") return;
				// The title is set after saving, which also drops the "[*]" modified mark.
				JsonParse(this.tree.Nodes[0]).Save(path);
				this._path = path;
				this.Text = _path;
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		public void Save()
		{
			try
			{
				// With no path yet, Save goes to the Save As dialog. Otherwise, resetting the
				// title after a successful save clears the "[*]" mark.
				if (_path == "") SaveAs();
				else
				{
					JsonParse(this.tree.Nodes[0]).Save(_path);
					this.Text = _path;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		private void removeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The root has no parent and cannot be removed.
				if (_crrNode.Parent == null) return;
				if (MessageBox.Show("Are you sure you want to remove this item?", "Remove confirmation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
				var parent = _crrNode.Parent;
				_crrNode.Remove();
				_crrNode = null;
				((ItemInfo)parent.Tag)?.UpdateTreeNode(parent);
				MarkModified();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		private void clearAllToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (MessageBox.Show("DO YOU WANT TO RESET?", "Reset confirmation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
				// Only the tree is reset. _path and the title are left unchanged.
				this.InitBlankTree();
			}
			catch (Exception ex)
			{
				Logger.Error(ex.Message + "\n" + ex.StackTrace);
			}
		}

		/// <summary>
		/// Fires after the grid writes a new value into the ItemInfo. The label is redrawn, which
		/// can also infer an array's kind.
		/// </summary>
		private void pgrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			if (_crrNode == null) return;
			ItemInfo item = (ItemInfo)this._crrNode.Tag;
			if (item == null) return;
			item.UpdateTreeNode(this._crrNode);
			MarkModified();
		}

		/// <summary>
		/// The "[*]" title prefix is the only modified flag, and FormJsonEditor_FormClosing checks
		/// it.
		/// </summary>
		private void MarkModified()
		{
			if (_path == "") this.Text = "[*]Untitiled";
			else this.Text = "[*]" + _path;
		}

		private void FormJsonEditor_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (MessageBox.Show("Do you want to close?", "Close confirmation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			{
				e.Cancel = true;
				return;
			}
			// If saving fails or the Save As dialog is cancelled, the title keeps "[*]", so
			// closing is cancelled and the edits are not lost.
			if (this.Text.StartsWith("[*]"))
			{
				if (MessageBox.Show("Content modified, do you want to save before exit?", "Save confirmation?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
				Save();
				if (this.Text.StartsWith("[*]")) e.Cancel = true;
			}
		}
	}
}

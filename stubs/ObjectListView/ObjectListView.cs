// Replacement for the ObjectListView library (outside code, not served here).
// A small working list control over WinForms' ListView in details view, written from this
// program's callers only (Form1, EMLImportProgress, ImportProgress, MSGImportProgress,
// Mapping), in the library's own namespace, BrightIdeasSoftware.
// Each row is a model object; its cells show the object's AspectName properties read by
// name, read again each time the row is painted and on Refresh(); with CheckBoxes and
// CheckedAspectName the check box shows that bool property and a click writes it back.
// Model calls made from a worker thread are marshalled to the UI thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BrightIdeasSoftware
{
    /// <summary>The list control: rows are model objects, columns are OLVColumns.</summary>
    public class ObjectListView : ListView, ISupportInitialize
    {
        /// <summary>What a right click on the header offers (stored only).</summary>
        public enum ColumnSelectBehaviour { Submenu }

        private readonly List<OLVColumn> allColumns = new List<OLVColumn>();
        private int rowHeight = -1;
        private bool initializing;
        private bool refreshingChecks;
        private bool fittingColumns;

        public ObjectListView()
        {
            View = View.Details;
            OwnerDraw = true; // each row's drawing re-reads its model first (OnDrawItem)
        }

        // ---- designer properties -------------------------------------------------------

        /// <summary>Every column of the list, shown or not.</summary>
        public List<OLVColumn> AllColumns { get { return allColumns; } }

        /// <summary>Name of the bool property the row check box shows and writes.</summary>
        public string CheckedAspectName { get; set; }

        /// <summary>Row height in pixels (made by a 1-pixel-wide small image list).</summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set { rowHeight = value; if (!initializing) ApplyRowHeight(); }
        }

        /// <summary>Rows are kept as ordinary ListView items; the flag is stored only.</summary>
        public new bool VirtualMode { get; set; }

        public bool CellEditUseWholeCell { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool HeaderWordWrap { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public bool IncludeColumnHeadersInCopy { get; set; }
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
        public bool ShowImagesOnSubItems { get; set; }
        public bool UseSubItemCheckBoxes { get; set; }

        void ISupportInitialize.BeginInit() { initializing = true; }

        void ISupportInitialize.EndInit()
        {
            initializing = false;
            ApplyRowHeight();
            FitFreeSpaceColumns();
        }

        // ---- model calls ---------------------------------------------------------------

        public void AddObject(object modelObject)
        {
            if (modelObject == null) return;
            AddObjects(new object[] { modelObject });
        }

        public void AddObjects(ICollection modelObjects)
        {
            if (modelObjects == null) return;
            if (InvokeRequired) { Invoke((MethodInvoker)(() => AddObjects(modelObjects))); return; }
            List<ListViewItem> rows = new List<ListViewItem>();
            foreach (object model in modelObjects)
            {
                if (model != null) rows.Add(MakeItem(model));
            }
            BeginUpdate();
            try { Items.AddRange(rows.ToArray()); }
            finally { EndUpdate(); }
            FitFreeSpaceColumns();
            RepaintHeader();
        }

        public void RemoveObject(object modelObject)
        {
            if (InvokeRequired) { Invoke((MethodInvoker)(() => RemoveObject(modelObject))); return; }
            ListViewItem item = FindItem(modelObject);
            if (item != null) Items.Remove(item);
            RepaintHeader();
        }

        public void ClearObjects()
        {
            if (InvokeRequired) { Invoke((MethodInvoker)ClearObjects); return; }
            Items.Clear();
            RepaintHeader();
        }

        /// <summary>Re-reads the row of the object; an object not in the list is ignored.</summary>
        public void RefreshObject(object modelObject)
        {
            if (InvokeRequired) { Invoke((MethodInvoker)(() => RefreshObject(modelObject))); return; }
            ListViewItem item = FindItem(modelObject);
            if (item != null) FillItem(item, modelObject);
        }

        /// <summary>Re-reads every row from its model, then repaints.</summary>
        public override void Refresh()
        {
            if (InvokeRequired) { Invoke((MethodInvoker)Refresh); return; }
            foreach (ListViewItem item in Items) if (item.Tag != null) FillItem(item, item.Tag);
            base.Refresh();
        }

        /// <summary>The model of the first selected row, or null; setting selects only that row.</summary>
        public object SelectedObject
        {
            get
            {
                if (InvokeRequired) return Invoke((Func<object>)(() => SelectedObject));
                ListViewItem item = SelectedItem;
                return item == null ? null : item.Tag;
            }
            set
            {
                if (InvokeRequired) { Invoke((MethodInvoker)(() => SelectedObject = value)); return; }
                ListViewItem wanted = FindItem(value);
                foreach (ListViewItem item in Items)
                {
                    if (item != wanted && item.Selected) item.Selected = false;
                }
                if (wanted != null)
                {
                    wanted.Selected = true;
                    wanted.Focused = true;
                }
            }
        }

        /// <summary>The first selected row, or null.</summary>
        public ListViewItem SelectedItem
        {
            get
            {
                if (InvokeRequired) return (ListViewItem)Invoke((Func<ListViewItem>)(() => SelectedItem));
                if (IsHandleCreated) return SelectedItems.Count > 0 ? SelectedItems[0] : null;
                // before the list is shown, Mono keeps the selection on the items only
                foreach (ListViewItem item in Items)
                {
                    if (item.Selected) return item;
                }
                return null;
            }
        }

        // ---- rows ----------------------------------------------------------------------

        private ListViewItem FindItem(object modelObject)
        {
            if (modelObject == null) return null;
            foreach (ListViewItem item in Items)
            {
                if (ReferenceEquals(item.Tag, modelObject)) return item;
            }
            return null;
        }

        private ListViewItem MakeItem(object model)
        {
            ListViewItem item = new ListViewItem();
            item.Tag = model;
            FillItem(item, model);
            return item;
        }

        private void FillItem(ListViewItem item, object model)
        {
            int count = Math.Max(1, Columns.Count);
            while (item.SubItems.Count < count) item.SubItems.Add("");
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = Columns[i] as OLVColumn;
                string text = column == null ? "" : CellText(model, column.AspectName);
                if (item.SubItems[i].Text != text) item.SubItems[i].Text = text;
            }
            if (!string.IsNullOrEmpty(CheckedAspectName))
            {
                bool isChecked = Aspect.Get(model, CheckedAspectName) is bool b && b;
                if (item.Checked != isChecked)
                {
                    refreshingChecks = true;
                    try { item.Checked = isChecked; }
                    finally { refreshingChecks = false; }
                }
            }
        }

        private static string CellText(object model, string aspectName)
        {
            if (string.IsNullOrEmpty(aspectName)) return "";
            object value = Aspect.Get(model, aspectName);
            return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>A click on a row's check box writes the CheckedAspectName property back.</summary>
        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (!refreshingChecks && e.Item != null && e.Item.Tag != null && !string.IsNullOrEmpty(CheckedAspectName))
            {
                Aspect.Set(e.Item.Tag, CheckedAspectName, e.Item.Checked);
            }
            base.OnItemChecked(e);
            RepaintHeader();
        }

        /// <summary>A click on the header of a HeaderCheckBox column checks or unchecks every row.</summary>
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            OLVColumn column = e.Column >= 0 && e.Column < Columns.Count ? Columns[e.Column] as OLVColumn : null;
            if (column != null && column.HeaderCheckBox && CheckBoxes && Items.Count > 0)
            {
                bool allChecked = true;
                foreach (ListViewItem item in Items) allChecked &= item.Checked;
                BeginUpdate();
                try { foreach (ListViewItem item in Items) item.Checked = !allChecked; }
                finally { EndUpdate(); }
            }
            base.OnColumnClick(e);
        }

        // ---- header check box ----------------------------------------------------------

        /// <summary>Rows and plain headers draw as usual (the list is owner-drawn so rows re-read their models); a HeaderCheckBox header shows the rows' check state.</summary>
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            OLVColumn column = e.Header as OLVColumn;
            if (column == null || !column.HeaderCheckBox || !CheckBoxes)
            {
                e.DrawDefault = true;
                base.OnDrawColumnHeader(e);
                return;
            }
            e.DrawBackground();
            int checkedRows = 0;
            foreach (ListViewItem item in Items) if (item.Checked) checkedRows++;
            CheckBoxState state = checkedRows == 0 ? CheckBoxState.UncheckedNormal
                : checkedRows == Items.Count ? CheckBoxState.CheckedNormal : CheckBoxState.MixedNormal;
            Size box = CheckBoxRenderer.GetGlyphSize(e.Graphics, state);
            Rectangle bounds = e.Bounds;
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(bounds.X + 4, bounds.Y + (bounds.Height - box.Height) / 2), state);
            Rectangle textBounds = new Rectangle(bounds.X + box.Width + 8, bounds.Y, Math.Max(0, bounds.Width - box.Width - 8), bounds.Height);
            TextRenderer.DrawText(e.Graphics, column.Text, e.Font ?? Font, textBounds, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>A row being painted shows its model's current values.</summary>
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            if (e.Item.Tag != null) FillItem(e.Item, e.Item.Tag);
            e.DrawDefault = true;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawSubItem(e);
        }

        private void RepaintHeader()
        {
            Invalidate(true);
        }

        // ---- layout --------------------------------------------------------------------

        private void ApplyRowHeight()
        {
            if (rowHeight <= 0 || (SmallImageList != null && SmallImageList.Tag as string != "RowHeight")) return;
            if (SmallImageList != null && SmallImageList.ImageSize.Height == rowHeight) return;
            ImageList spacer = new ImageList();
            spacer.Tag = "RowHeight";
            spacer.ImageSize = new Size(1, Math.Min(256, rowHeight));
            SmallImageList = spacer;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitFreeSpaceColumns();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            FitFreeSpaceColumns();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            FitFreeSpaceColumns();
        }

        /// <summary>Columns with FillsFreeSpace share the width the other columns leave.</summary>
        private void FitFreeSpaceColumns()
        {
            if (initializing || fittingColumns || View != View.Details || Columns.Count == 0) return;
            List<ColumnHeader> fillers = new List<ColumnHeader>();
            int fixedWidth = 0;
            foreach (ColumnHeader column in Columns)
            {
                OLVColumn olv = column as OLVColumn;
                if (olv != null && olv.FillsFreeSpace) fillers.Add(column); else fixedWidth += column.Width;
            }
            if (fillers.Count == 0) return;
            int free = ClientSize.Width - fixedWidth - SystemInformation.VerticalScrollBarWidth - 4;
            int each = Math.Max(30, free / fillers.Count);
            fittingColumns = true;
            try
            {
                foreach (ColumnHeader column in fillers)
                {
                    if (column.Width != each) column.Width = each;
                }
            }
            finally { fittingColumns = false; }
        }
    }

    /// <summary>The list with the model calls the forms use.</summary>
    public class FastObjectListView : ObjectListView
    {
    }

    /// <summary>A column showing one property (AspectName) of each row's model.</summary>
    public class OLVColumn : ColumnHeader
    {
        /// <summary>Name of the model property (or field; dotted paths allowed) shown in this column.</summary>
        public string AspectName { get; set; }

        /// <summary>The column takes the width the other columns leave.</summary>
        public bool FillsFreeSpace { get; set; }

        /// <summary>A header click checks or unchecks every row.</summary>
        public bool HeaderCheckBox { get; set; }
    }

    /// <summary>Reads and writes a model's property or field by name.</summary>
    internal static class Aspect
    {
        private const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static object Get(object model, string name)
        {
            object current = model;
            foreach (string part in name.Split('.'))
            {
                if (current == null) return null;
                MemberInfo member = Find(current.GetType(), part);
                if (member == null) return null;
                try
                {
                    PropertyInfo property = member as PropertyInfo;
                    current = property != null ? property.GetValue(current, null) : ((FieldInfo)member).GetValue(current);
                }
                catch (Exception) { return null; }
            }
            return current;
        }

        public static void Set(object model, string name, bool value)
        {
            int dot = name.LastIndexOf('.');
            object owner = dot < 0 ? model : Get(model, name.Substring(0, dot));
            if (owner == null) return;
            MemberInfo member = Find(owner.GetType(), name.Substring(dot + 1));
            try
            {
                PropertyInfo property = member as PropertyInfo;
                FieldInfo field = member as FieldInfo;
                if (property != null && property.CanWrite && IsBool(property.PropertyType)) property.SetValue(owner, value, null);
                else if (field != null && IsBool(field.FieldType)) field.SetValue(owner, value);
            }
            catch (Exception) { }
        }

        private static bool IsBool(Type type) { return type == typeof(bool) || type == typeof(bool?); }

        private static MemberInfo Find(Type type, string name)
        {
            MemberInfo member = (MemberInfo)SafeProperty(type, name, Flags) ?? type.GetField(name, Flags);
            if (member == null)
            {
                member = (MemberInfo)SafeProperty(type, name, Flags | BindingFlags.IgnoreCase) ?? type.GetField(name, Flags | BindingFlags.IgnoreCase);
            }
            return member;
        }

        private static PropertyInfo SafeProperty(Type type, string name, BindingFlags flags)
        {
            try
            {
                PropertyInfo property = type.GetProperty(name, flags);
                return property != null && property.GetIndexParameters().Length == 0 ? property : null;
            }
            catch (AmbiguousMatchException) { return null; }
        }
    }
}

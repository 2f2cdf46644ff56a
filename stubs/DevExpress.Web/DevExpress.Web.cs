// Stand-in for DevExpress.Web (the vendor's ASP.NET grid), which no registry serves: only the
// members the site's pages call, written from those callers. The grid binds a data source (or a
// data source control by id), renders the bound rows as an HTML table, instantiates each column's
// DataItemTemplate per row and raises HtmlRowCreated per row. Rows are not kept in ViewState: the
// pages bind the grid on every request; column captions and visibility are kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web
{
    public enum GridViewRowType { Header, Data, EmptyDataRow }

    public delegate void ASPxGridViewTableRowEventHandler(object sender, ASPxGridViewTableRowEventArgs e);

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        readonly object dataItem;

        internal ASPxGridViewTableRowEventArgs(GridViewRowType rowType, int visibleIndex, object dataItem)
        {
            RowType = rowType;
            VisibleIndex = visibleIndex;
            this.dataItem = dataItem;
        }

        public GridViewRowType RowType { get; private set; }
        public int VisibleIndex { get; private set; }

        public object GetValue(string fieldName)
        {
            return dataItem == null ? null : DataBinder.GetPropertyValue(dataItem, fieldName);
        }
    }

    // A column: the bound field's text, or its DataItemTemplate, under the caption.
    [ParseChildren(true)]
    public class GridViewDataColumn
    {
        public GridViewDataColumn() { Visible = true; }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; }

        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate DataItemTemplate { get; set; }

        // The header's text, and a row's text in this column (the grid and the exporter show both).
        internal string HeaderText { get { return Caption ?? FieldName ?? ""; } }

        internal string Text(object dataItem)
        {
            return string.IsNullOrEmpty(FieldName) ? "" : Convert.ToString(DataBinder.GetPropertyValue(dataItem, FieldName));
        }
    }

    // Holds a row's template cell; <%# Eval("…") %> in the template reads its DataItem.
    public class GridViewDataItemTemplateContainer : Control, INamingContainer, IDataItemContainer
    {
        internal GridViewDataItemTemplateContainer(object dataItem, int visibleIndex)
        {
            DataItem = dataItem;
            VisibleIndex = visibleIndex;
        }

        public object DataItem { get; private set; }
        public int VisibleIndex { get; private set; }
        int IDataItemContainer.DataItemIndex { get { return VisibleIndex; } }
        int IDataItemContainer.DisplayIndex { get { return VisibleIndex; } }
    }

    [ParseChildren(true)]
    public class GridViewTemplates
    {
        [PersistenceMode(PersistenceMode.InnerProperty), TemplateContainer(typeof(GridViewDataItemTemplateContainer))]
        public ITemplate EmptyDataRow { get; set; }
    }

    public class GridViewStyles
    {
        public string CssFilePath { get; set; }
    }

    public class ASPxGridView : DataBoundControl, INamingContainer
    {
        readonly List<GridViewDataColumn> columns = new List<GridViewDataColumn>();
        readonly GridViewTemplates templates = new GridViewTemplates();
        readonly GridViewStyles styles = new GridViewStyles();
        // The bound rows' data items, and each row's template cells by column (null: a bound field).
        internal readonly List<object> DataItems = new List<object>();
        internal readonly List<GridViewDataItemTemplateContainer[]> TemplateCells = new List<GridViewDataItemTemplateContainer[]>();
        GridViewDataItemTemplateContainer emptyRow;

        public event ASPxGridViewTableRowEventHandler HtmlRowCreated;

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GridViewDataColumn> Columns { get { return columns; } }

        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GridViewTemplates Templates { get { return templates; } }

        public GridViewStyles Styles { get { return styles; } }

        // The template control with that id in the row's template cells (of the given column, or of any).
        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            if (visibleIndex < 0 || visibleIndex >= TemplateCells.Count)
                return null;
            for (int i = 0; i < columns.Count; i++)
            {
                GridViewDataItemTemplateContainer cell = TemplateCells[visibleIndex][i];
                Control found = cell != null && (column == null || column == columns[i]) ? cell.FindControl(id) : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        // The data source control (DataSourceID) is asked again on every request, as the rows are not kept.
        protected override void OnPreRender(EventArgs e)
        {
            if (IsBoundUsingDataSourceID)
                RequiresDataBinding = true;
            base.OnPreRender(e);
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            Controls.Clear();
            ClearChildViewState();
            DataItems.Clear();
            TemplateCells.Clear();
            emptyRow = null;
            OnHtmlRowCreated(new ASPxGridViewTableRowEventArgs(GridViewRowType.Header, -1, null));
            if (data != null)
                foreach (object dataItem in data)
                {
                    int index = DataItems.Count;
                    DataItems.Add(dataItem);
                    GridViewDataItemTemplateContainer[] cells = new GridViewDataItemTemplateContainer[columns.Count];
                    TemplateCells.Add(cells);
                    for (int i = 0; i < columns.Count; i++)
                        if (columns[i].DataItemTemplate != null)
                            cells[i] = AddTemplate(columns[i].DataItemTemplate, dataItem, index, "r" + index + "c" + i);
                    OnHtmlRowCreated(new ASPxGridViewTableRowEventArgs(GridViewRowType.Data, index, dataItem));
                }
            if (DataItems.Count == 0 && templates.EmptyDataRow != null)
            {
                emptyRow = AddTemplate(templates.EmptyDataRow, null, -1, "empty");
                OnHtmlRowCreated(new ASPxGridViewTableRowEventArgs(GridViewRowType.EmptyDataRow, -1, null));
            }
        }

        GridViewDataItemTemplateContainer AddTemplate(ITemplate template, object dataItem, int index, string id)
        {
            GridViewDataItemTemplateContainer cell = new GridViewDataItemTemplateContainer(dataItem, index) { ID = id };
            template.InstantiateIn(cell);
            Controls.Add(cell);
            cell.DataBind();
            return cell;
        }

        protected virtual void OnHtmlRowCreated(ASPxGridViewTableRowEventArgs e)
        {
            if (HtmlRowCreated != null)
                HtmlRowCreated(this, e);
        }

        protected override object SaveViewState()
        {
            string[] captions = new string[columns.Count];
            bool[] visible = new bool[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                captions[i] = columns[i].Caption;
                visible[i] = columns[i].Visible;
            }
            return new Triplet(base.SaveViewState(), captions, visible);
        }

        protected override void LoadViewState(object savedState)
        {
            Triplet state = (Triplet)savedState;
            base.LoadViewState(state.First);
            string[] captions = (string[])state.Second;
            bool[] visible = (bool[])state.Third;
            for (int i = 0; i < columns.Count && i < captions.Length; i++)
            {
                columns[i].Caption = captions[i];
                columns[i].Visible = visible[i];
            }
        }

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Table; } }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(styles.CssFilePath))
                writer.Write("<link rel=\"stylesheet\" type=\"text/css\" href=\"" + HttpUtility.HtmlAttributeEncode(ResolveUrl(styles.CssFilePath)) + "\" />");
            base.Render(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Tr);
            foreach (GridViewDataColumn column in columns)
                if (column.Visible)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Th);
                    writer.WriteEncodedText(column.HeaderText);
                    writer.RenderEndTag();
                }
            writer.RenderEndTag();
            // Every bound row goes into this one table with no pager, unlike the DevExpress grid,
            // which pages its rows (ten to a page by default).
            for (int row = 0; row < DataItems.Count; row++)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                for (int i = 0; i < columns.Count; i++)
                    if (columns[i].Visible)
                    {
                        writer.RenderBeginTag(HtmlTextWriterTag.Td);
                        if (TemplateCells[row][i] != null)
                            TemplateCells[row][i].RenderControl(writer);
                        else
                            writer.WriteEncodedText(columns[i].Text(DataItems[row]));
                        writer.RenderEndTag();
                    }
                writer.RenderEndTag();
            }
            if (emptyRow != null)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                int visibleColumns = columns.FindAll(column => column.Visible).Count;
                writer.AddAttribute(HtmlTextWriterAttribute.Colspan, Math.Max(visibleColumns, 1).ToString());
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                emptyRow.RenderControl(writer);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }
    }
}

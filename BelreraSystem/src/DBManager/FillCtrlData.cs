/*
 * Binds the rows of a DataTable, through its DefaultView, to Web Forms and Windows Forms list
 * controls, with one column shown as text and another used as the value. FillListControl picks an
 * overload by the control's runtime type and does nothing for any other type. Web controls bind
 * first and then get an optional leading ListItem. The Windows controls instead get that leading
 * entry as a new DataRow inserted into the caller's table before binding. Exceptions from binding
 * are rethrown as ArgumentException with the original message.
 */
using System;
using System.Data;

namespace BelreraSystem.DBManager
{
    public class FillCtrlData
    {
        /// <summary>
        /// RadioButtonList, CheckBoxList and the Windows ListBox are sent to the four-argument
        /// overloads, so strTopText and strTopValue are ignored for them.
        /// </summary>
        public void FillListControl(object Ctrl,System.Data.DataTable dtTable,string strTextField,string strValueField,string strTopText,string strTopValue)
        {   
            if(Ctrl is System.Web.UI.WebControls.ListBox)
            {
                FillListCtrl((System.Web.UI.WebControls.ListBox)Ctrl,dtTable,strTextField,strValueField,strTopText,strTopValue);
            }
            else if(Ctrl is System.Web.UI.WebControls.DropDownList)
            {
                FillListCtrl((System.Web.UI.WebControls.DropDownList)Ctrl,dtTable,strTextField,strValueField,strTopText,strTopValue);
            }
            else if(Ctrl is System.Web.UI.WebControls.RadioButtonList)
            {
                FillListCtrl((System.Web.UI.WebControls.RadioButtonList)Ctrl,dtTable,strTextField,strValueField);
            }
            else if(Ctrl is System.Web.UI.WebControls.CheckBoxList)
            {
                FillListCtrl((System.Web.UI.WebControls.CheckBoxList)Ctrl,dtTable,strTextField,strValueField);
            }
            else if(Ctrl is System.Windows.Forms.ComboBox)
            {
                FillListCtrl((System.Windows.Forms.ComboBox)Ctrl,dtTable,strTextField,strValueField,strTopText,strTopValue);
            }
            else if(Ctrl is System.Windows.Forms.ListBox)
            {
                FillListCtrl((System.Windows.Forms.ListBox)Ctrl,dtTable,strTextField,strValueField);
            }
        }
        
        /// <summary>
        /// 绑定列表到Web listBox控件
        /// </summary>
        /// <param name="lst">Web ListBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Web.UI.WebControls.ListBox lst,System.Data.DataTable dtTable,string strTextField,string strValueField)
        {
            FillListCtrl(lst, dtTable,strTextField, strValueField,"","");
        }

        /// <summary>
        /// 绑定列表到Web listBox控件
        /// </summary>
        /// <param name="lst">Web ListBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        /// <param name="strTopText">列表增加的第一项显示文本</param>
        /// <param name="strTopValue">列表增加的第一项选项值</param>
        public void FillListCtrl(System.Web.UI.WebControls.ListBox lst, System.Data.DataTable dtTable,
            string strTextField, string strValueField, string strTopText, string strTopValue)
        {
            try
            {
                lst.DataSource = dtTable.DefaultView;
                lst.DataTextField = strTextField;
                lst.DataValueField = strValueField;
                // DataBind rebuilds Items from the data source unless AppendDataBoundItems is set,
                // so the leading item must be inserted after it or it would be lost.
                lst.DataBind();
                // Blank strTopText skips the leading item even when strTopValue is set. For
                // example, "--Select--" with "" makes the list start with that text and an empty
                // value.
                if (strTopText.Trim().Length > 0)
                {
                    System.Web.UI.WebControls.ListItem lst_item = new System.Web.UI.WebControls.ListItem(strTopText, strTopValue);
                    lst.Items.Insert(0, lst_item);
                }
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 绑定列表到Web DropDownList控件
        /// </summary>
        /// <param name="dro">Web DropDownList控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Web.UI.WebControls.DropDownList dro, System.Data.DataTable dtTable,
            string strTextField, string strValueField)
        {
            FillListCtrl(dro, dtTable,strTextField, strValueField,"","");
        }

        /// <summary>
        /// 绑定列表到Web DropDownList控件
        /// </summary>
        /// <param name="dro">Web DropDownList控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        /// <param name="strTopText">列表增加的第一项显示文本</param>
        /// <param name="strTopValue">列表增加的第一项选项值</param>
         public void FillListCtrl(System.Web.UI.WebControls.DropDownList dro, System.Data.DataTable dtTable,
            string strTextField, string strValueField, string strTopText, string strTopValue)
        {
            try
            {
                dro.DataSource = dtTable.DefaultView;
                dro.DataTextField = strTextField;
                dro.DataValueField = strValueField;
                dro.DataBind();
                // Same rule as the web ListBox overload: the leading item exists only for
                // non-blank text and is inserted after DataBind.
                if (strTopText.Trim().Length > 0)
                {
                    System.Web.UI.WebControls.ListItem lst_item = new System.Web.UI.WebControls.ListItem(strTopText, strTopValue);
                    dro.Items.Insert(0, lst_item);
                }
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }
        /// <summary>
        /// 绑定列表到Web RadioButtonList控件
        /// </summary>
        /// <param name="radLst">Web RadioButtonList控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Web.UI.WebControls.RadioButtonList radLst, System.Data.DataTable dtTable, 
            string strTextField, string strValueField)
        {
            try
            {
                radLst.DataSource = dtTable.DefaultView;
                radLst.DataTextField = strTextField;
                radLst.DataValueField = strValueField;
                // No leading item is offered here, so only the table rows become choices.
                radLst.DataBind();
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 绑定列表到Web ChecBoxList控件
        /// </summary>
        /// <param name="chklst">Web CheckBoxList控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Web.UI.WebControls.CheckBoxList chklst, System.Data.DataTable dtTable,
            string strTextField, string strValueField)
        {
            try
            {
                chklst.DataSource = dtTable.DefaultView;
                chklst.DataTextField = strTextField;
                chklst.DataValueField = strValueField;
                // Like the radio list, only table rows become boxes, and nothing is inserted at
                // the top.
                chklst.DataBind();
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }

        /// <summary>
        /// 绑定列表到Windows ComboBox控件
        /// </summary>
        /// <param name="cbx">Windows ComboBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Windows.Forms.ComboBox cbx, System.Data.DataTable dtTable,string strTextField, string strValueField)
        {
            FillListCtrl(cbx, dtTable,strTextField,  strValueField,"","");
        }

        /// <summary>
        /// 绑定列表到Windows ComboBox控件
        /// </summary>
        /// <param name="cbx">Windows ComboBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        /// <param name="strTopText">列表增加的第一项显示文本</param>
        /// <param name="strTopValue">列表增加的第一项选项值</param>
        public void FillListCtrl(System.Windows.Forms.ComboBox cbx, System.Data.DataTable dtTable, 
            string strTextField, string strValueField, string strTopText, string strTopValue)
        {
            try
            {
                // The leading entry is added to the data itself, as a row at index 0 of dtTable,
                // and the caller's table keeps that extra row after the call. Calling this twice
                // on the same table inserts a second leading row.
                if (strTopText.Trim().Length > 0)
                {
                    // NewRow fills defaults for the other columns. When strTopValue is blank, the
                    // value column keeps its default, which is DBNull unless the column sets
                    // another.
                    System.Data.DataRow r = dtTable.NewRow();
                    r[strTextField] = strTopText;
                    if (strTopValue.Trim().Length > 0)
                    {

                        // Assigning a string to a typed column converts it, so a non-numeric
                        // strTopValue for an integer column throws here and is rewrapped below.
                        r[strValueField] = strTopValue;
                    }
                    dtTable.Rows.InsertAt(r, 0);
                }
                cbx.DisplayMember = strTextField;
                cbx.ValueMember = strValueField;
                // DataSource is assigned last, after DisplayMember and ValueMember, and binds to a
                // view that already includes the inserted row.
                cbx.DataSource = dtTable.DefaultView;
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }
        /// <summary>
        /// 绑定列表到Windowss ListBox控件
        /// </summary>
        /// <param name="lst">Windowss ListBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        public void FillListCtrl(System.Windows.Forms.ListBox lst, System.Data.DataTable dtTable, string strTextField, 
            string strValueField)
        {
            // Passes blank top text, so no row is added and the table is bound unchanged.
            FillListCtrl(lst, dtTable, strTextField,strValueField, "", "");
        }

        /// <summary>
        /// 绑定列表到Windowss ListBox控件
        /// </summary>
        /// <param name="lst">Windowss ListBox控件</param>
        /// <param name="dtTable">数据表</param>
        /// <param name="strTextField">列表显示文本字段名</param>
        /// <param name="strValueField">列表选项值字段名</param>
        /// <param name="strTopText">列表增加的第一项显示文本</param>
        /// <param name="strTopValue">列表增加的第一项选项值</param>
        public void FillListCtrl(System.Windows.Forms.ListBox lst, System.Data.DataTable dtTable, 
            string strTextField, string strValueField, string strTopText, string strTopValue)
        {
            try
            {

                // The same row-insertion rule as the ComboBox overload applies, including the
                // lasting change to dtTable.
                if (strTopText.Trim().Length > 0)
                {
                    System.Data.DataRow r = dtTable.NewRow();

                    r[strTextField] = strTopText;
                    if (strTopValue.Trim().Length > 0)
                    {

                        r[strValueField] = strTopValue;
                    }
                    dtTable.Rows.InsertAt(r, 0);
                }
                lst.DisplayMember = strTextField;
                lst.ValueMember = strValueField;
                lst.DataSource = dtTable.DefaultView;
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }
    }
}

/*
 * Builds and manages a tree of chart records: each row points at its parent through CHART_PID, and
 * top-level rows use -1. Lookup methods load the chart rows once, optionally narrowed by type and
 * state, then walk that in-memory table recursively to fill a dropdown list, a tree view grouped
 * by chart-type dictionary values, or a comma list of descendant ids. Deletion refuses a chart
 * that still has children and removes its config rows first. GetChartCode writes a
 * React/TypeScript chart component into a StringBuilder, and GetChartAttribute recursively turns
 * the flat CHARTCONFIG list into the component's nested config object literal.
 */
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business.Models;
using SuperMap.RealEstate.FrameWork.Platform.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Web.UI.WebControls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using static System.RealEstate_Extend;

namespace SuperMap.RealEstate.FrameWork.Platform.Business
{
    /// <summary>
    /// Business object for chart rows; data access (FillDataTable, GetCount, ExecuteNonQuery,
    /// Select) comes from the base class, and every constructor forwards to it unchanged.
    /// </summary>
    public class CHART : References.CHART
    {
        public CHART() { }

        #region============ 构造函数 ======================
        /// <summary>
        /// 构造函数
        /// </summary>
        public CHART(IBusinessModel outer) : base(outer) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CHART(Transaction transaction) : base(transaction) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataRow"></param>
        public CHART(System.Data.DataRow dataRow) : base(dataRow) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dataRow"></param>
        public CHART(System.Data.DataRow dataRow, IBusinessModel outer) : base(dataRow, outer) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public CHART(System.Data.DataRow dataRow,Transaction transaction) : base(dataRow, transaction) { }

        #endregion

        /// <summary>
        /// 获取List
        /// </summary>
        /// <param name="whereSQLString">SQL查询相关链接语句</param>
        /// <returns>返回List数据集</returns>
        public List<CHART> FillCollection(string whereSQLString, Dictionary<string, object> Parameters = null)
        {
            List<CHART> list = new List<CHART>();
            // Parameters is handed to FillDataTable together with the where clause; each returned
            // row becomes a CHART built with this object as its outer model.
            System.Data.DataTable dataTable = this.FillDataTable(whereSQLString, Parameters);
            foreach (System.Data.DataRow row in dataTable.Rows)
            {
                using (CHART info = new CHART(row, this))
                {
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// Order matters: the child check runs first so nothing is removed when it fails, then the
        /// config rows, then the chart row itself through the base delete.
        /// </summary>
        public override void Delete(System.ValueType keyValue)
        {
            // Counts rows whose parent is the key being deleted; any child at all aborts the
            // delete with an exception.
            if (GetCount("WHERE CHART_PID = " + keyValue?.ToString()) > 0)
            {
                throw new Exception("存在子级图表，无法删除！");
            }
            // Config rows that reference this chart are deleted before the chart row, so none are
            // left pointing at a chart that no longer exists.
            ExecuteNonQuery("DELETE FROM PLATFORM_FRAMEWORK.T_CHARTCONFIG WHERE CHART_ID  = " + keyValue?.ToString());
            base.Delete(keyValue);
        }

        /// <summary>
        /// 绑定列表控件
        /// </summary>
        /// <param name="listItems">列表名称</param>
        public void BindingDropdownlist(List<ListItemEx> listItems, string pid, string disableValue = "", int Level = 0, string ChartType = "", string ChartState = "", System.Data.DataTable dtChart = null)
        {
            // The table is loaded only on the outermost call and then passed down every recursive
            // call, so the whole tree is built from one query.
            if (dtChart == null)
            {
                dtChart = GetBindingDataSource(ChartType, ChartState);
            }
            // pid goes into the DataTable filter expression unquoted, so it must be a value that
            // compares with CHART_PID, such as "-1" for the top level; siblings come out ordered
            // by CHART_INDEX, then CHART_ID.
            foreach (var item in dtChart.Select("CHART_PID = " + pid, "CHART_INDEX,CHART_ID"))
            {
                // The recursion sits inside this check, so skipping disableValue also drops that
                // chart's whole subtree from the list.
                if (item["CHART_ID"].ToString() != disableValue)
                {
                    ListItemEx listItem = new ListItemEx();
                    listItem.Text = item["CHART_NAME"].ToString();
                    listItem.Value = item["CHART_ID"].ToString();
                    // Items are added depth-first with their depth: with the default Level 0, root
                    // A gets 0, its child B gets 1 and B's child C gets 2, in the order A, B, C,
                    // then A's next sibling.
                    listItem.Level = Level;
                    listItems.Add(listItem);
                    this.BindingDropdownlist(listItems, listItem.Value, disableValue, Level + 1, ChartType, ChartState, dtChart);
                }

            }
        }

        /// <summary>
        /// 绑定树结构
        /// </summary>
        public void BindingEnumTreeView(TreeNodeCollection nodes, string pid, string obscureName = "", string ChartType = "", string ChartState = "", System.Data.DataTable dtChart = null, bool ShowTarget = false, string NavigateUrl = "javascript:void(0);")
        {
            // Same single-load rule as the other binding methods: a supplied table is used as-is
            // and ChartType/ChartState are then only passed through.
            if (dtChart == null)
            {
                dtChart = GetBindingDataSource(ChartType, ChartState);
            }
            // Top-level nodes are the dictionary values of the CHART_TYPE field, ordered by
            // FIELDENUM_INDEX, then FIELDENUM_VALUE, with one node per type value.
            var _FieldExplain = DictionaryHelper.GetFieldExplain("CHART_TYPE", Transaction);
            foreach (var item in new FieldEnum(Transaction).FillDataTable("WHERE FIELDEXPLAIN_ID = " + _FieldExplain.FieldExplain_ID).Select("", "FIELDENUM_INDEX,FIELDENUM_VALUE"))
            {
                TreeNode nodItem = new TreeNode();
                nodItem.Text = item["FIELDENUM_NAME"].ToString();
                nodItem.Value = item["FIELDENUM_VALUE"].ToString();
                nodItem.ImageUrl = "/Portal/Icons/16/chart_organisation_add.png";
                // A real link is built only when ShowTarget is true and a URL is given; otherwise
                // the node gets a no-op javascript link.
                if (!ShowTarget || string.IsNullOrWhiteSpace(NavigateUrl))
                {
                    nodItem.NavigateUrl = "javascript:void(0);";
                }
                else
                {
                    // Adds the type as a query parameter with the right separator, e.g.
                    // "Chart.aspx" becomes "Chart.aspx?CHART_TYPE=" plus the ToEncrypt result,
                    // while "Chart.aspx?a=1" gets "&CHART_TYPE=" instead.
                    nodItem.NavigateUrl = NavigateUrl + (NavigateUrl.Contains("?") ? "&" : "?") + "CHART_TYPE=" + nodItem.Value.ToEncrypt();
                }
                // The filter is set on the shared table's DefaultView and stays set after the
                // loop, so a caller-supplied table keeps the last type's filter; ToTable copies
                // only the matching rows, and each type's subtree is built from that copy.
                dtChart.DefaultView.RowFilter = "CHART_TYPE = " + item["FIELDENUM_VALUE"];
                System.Data.DataTable dtChartExist = dtChart.DefaultView.ToTable();
                if (dtChartExist.Rows.Count > 0)
                {
                    // Inside each type, charts whose parent is -1 form the first level under the
                    // type node.
                    this.BindingTreeView(nodItem.ChildNodes, "-1", obscureName, ChartType, ChartState, dtChartExist, ShowTarget, NavigateUrl);
                }
                // A type node is kept if there is no search text, if its own name contains it, or
                // if any chart under it survived the search.
                if (string.IsNullOrWhiteSpace(obscureName) || nodItem.Text.Contains(obscureName) || nodItem.ChildNodes.Count > 0)
                {
                    nodes.Add(nodItem);
                }
            }
        }

        /// <summary>
        /// 绑定树结构
        /// </summary>
        public void BindingTreeView(TreeNodeCollection nodes, string pid, string obscureName = "", string ChartType = "", string ChartState = "", System.Data.DataTable dtChart = null, bool ShowTarget = false, string NavigateUrl = "javascript:void(0);")
        {
            // Builds chart nodes for the children of pid, recursing by CHART_ID, with the same
            // single-load rule as above.
            if (dtChart == null)
            {
                dtChart = GetBindingDataSource(ChartType, ChartState);
            }
            // Siblings are ordered by CHART_TYPE, then CHART_INDEX, then CHART_ID.
            foreach (var item in dtChart.Select("CHART_PID = " + pid, "CHART_TYPE,CHART_INDEX,CHART_ID"))
            {
                TreeNode nodItem = new TreeNode();
                nodItem.Text = item["CHART_NAME"].ToString();
                nodItem.Value = item["CHART_ID"].ToString();
                if (!ShowTarget || string.IsNullOrWhiteSpace(NavigateUrl))
                {
                    nodItem.NavigateUrl = "javascript:void(0);";
                }
                else
                {
                    // Same link rule as for type nodes, but the chart id is passed as CHART_ID.
                    nodItem.NavigateUrl = NavigateUrl + (NavigateUrl.Contains("?") ? "&" : "?") + "CHART_ID=" + nodItem.Value.ToEncrypt();
                }
                // Children are built before the keep/drop decision below, so ChildNodes.Count
                // already holds only the descendants that survived the search.
                this.BindingTreeView(nodItem.ChildNodes, nodItem.Value, obscureName, ChartType, ChartState, dtChart, ShowTarget, NavigateUrl);
                // Search is an ordinal, case-sensitive Contains on the name. A chart is kept when
                // it matches or has a matching descendant, so ancestors of a match stay and
                // non-matching branches are pruned.
                if (string.IsNullOrWhiteSpace(obscureName) || nodItem.Text.Contains(obscureName) || nodItem.ChildNodes.Count > 0)
                {
                    nodes.Add(nodItem);
                }
            }
        }

        /// <summary>
        /// 获取绑定数据源
        /// </summary>
        /// <returns></returns>
        public System.Data.DataTable GetBindingDataSource(string ChartType = "", string ChartState = "")
        {
            // Starts empty so that, with neither filter, the query has no WHERE and returns every
            // chart row.
            string whereSQLString = "";
            if (!string.IsNullOrWhiteSpace(ChartType))
            {
                // The first condition gets "WHERE " and later ones " AND "; e.g. ChartType
                // "1008,1010" and ChartState "1" give "WHERE CHART_TYPE IN (1008,1010) AND
                // CHART_STATE IN (1)".
                whereSQLString += (whereSQLString == "" ? "WHERE " : " AND ") + "CHART_TYPE IN (" + ToInListLiterals(ChartType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(ChartState))
            {
                whereSQLString += (whereSQLString == "" ? "WHERE " : " AND ") + "CHART_STATE IN (" + ToInListLiterals(ChartState) + ")";
            }
            return this.FillDataTable(whereSQLString);
        }

        /// <summary>
        /// 将逗号分隔的值转换为 IN 列表中的数字或字符串字面量
        /// </summary>
        private static string ToInListLiterals(string values)
        {
            // Splits on commas, trims, drops empty parts and turns each value into a literal; e.g.
            // " 12, a'b ,'x'" becomes "12,'a''b','x'" (outer quotes stripped, inner quotes
            // doubled).
            return string.Join(",", values.Split(',')
                .Select(v => v.Trim())
                .Where(v => v != "")
                .Select(v =>
                {
                    decimal number;
                    // Integer style allows surrounding spaces and a leading sign, plus a decimal
                    // point, using the invariant culture so "." is the separator; decimal keeps
                    // the scale, so "12.50" stays "12.50", while "1e3" is not numeric and is
                    // quoted.
                    return decimal.TryParse(v, NumberStyles.Integer | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number)
                        ? number.ToString(CultureInfo.InvariantCulture)
                        : "'" + v.Trim('\'').Replace("'", "''") + "'";
                }));
        }

        /// <summary>
        /// Appends, depth-first in pre-order, the ids of every descendant of Pid (not Pid itself)
        /// to RetString; e.g. if 1 has children 2 and 3 and 2 has child 4, Pid 1 adds "2,4,3". The
        /// table is loaded once and passed down.
        /// </summary>
        public void GetSubChart(ref string RetString, string Pid, string ChartType = "", string ChartState = "", System.Data.DataTable _SearchDataTable = null)
        {
            if (_SearchDataTable == null)
            {
                _SearchDataTable = GetBindingDataSource(ChartType, ChartState);
            }
            var chartrows = _SearchDataTable.Select("CHART_PID = " + Pid);
            // Ends the recursion at a chart with no children.
            if (chartrows.Length == 0)
            {
                return;
            }
            foreach (var item in chartrows)
            {
                // A comma is added only when RetString already has text, so an existing value
                // passed in by the caller is extended, not replaced.
                RetString += (RetString == "" ? "" : ",") + item["CHART_ID"].ToString();
                this.GetSubChart(ref RetString, item["CHART_ID"].ToString(), ChartType, ChartState, _SearchDataTable);
            }
        }

        /// <summary>
        /// 获取图表代码
        /// </summary>
        /// <param name="_Chart"></param>
        /// <param name="ChartType"></param>
        /// <param name="ChartTitle"></param>
        /// <param name="_ChartSettingModel"></param>
        public static void GetChartCode(Transaction transaction,StringBuilder _Chart, int ChartType, string ChartTitle,
            ChartSettingModel _ChartSettingModel)
        {
            // ChartConfigSize defaults to a height of 230 when no top-level height is configured;
            // the two props strings are filled from the parameter list below.
            string _PropsValue = "", _PropsDeclaration = "", ChartConfigSize = "height: 230";
            // These imports are written for every chart type; the switch below adds the plots
            // component for the type.
            _Chart.AppendLine("import numeral from \"numeral\";");
            _Chart.AppendLine("import useRequest from \"@ahooksjs/use-request\";");
            _Chart.AppendLine("import { Card } from 'antd';");
            _Chart.AppendLine("import { useEffect } from 'react';");
            _Chart.AppendLine("");
            switch (ChartType)
            {
                case 1002:
                    //折线图
                    _Chart.AppendLine("import { Line } from '@ant-design/plots';");
                    break;
                case 1008:
                    //柱形图
                    _Chart.AppendLine("import { Column } from '@ant-design/plots';");
                    _Chart.AppendLine("");
                    break;
                case 1010:
                    //饼图
                    _Chart.AppendLine("import { Pie } from '@ant-design/plots';");
                    _Chart.AppendLine("");
                    break;
                case 1011:
                    //双轴图
                    _Chart.AppendLine("import { DualAxes } from '@ant-design/plots';");
                    _Chart.AppendLine("");
                    break;
                case 1009:
                    //折线图 + 散点图
                    break;
            }
            // Loads the data interface by its id; when the load fails, no service import is
            // written.
            var _INTERFACE = new INTERFACE(transaction);
            _INTERFACE.INTERFACE_ID_Encrypt = _ChartSettingModel.InterfaceId.ToEncrypt();
            if (_INTERFACE.Select())
            {
                //如果是列表，默认获取第一个列表
                if (_INTERFACE.INTERFACE_TYPE == (short)INTERFACE.TypeEnum.列表)
                {
                    var _dtInterface = _INTERFACE.FillDataTable("WHERE INTERFACE_PID = '" + _INTERFACE.INTERFACE_ID + "' AND INTERFACE_NAME like '获取列表%'");
                    if (_dtInterface.Rows.Count > 0)
                    {
                        _INTERFACE.ResetProperty();
                        _INTERFACE.INTERFACE_ID_Encrypt = _dtInterface.Rows[0]["INTERFACE_ID"].ToEncrypt();
                        _INTERFACE.Select();
                        // The service function name is the route's third '/'-separated segment,
                        // lowercased: "/api/GetStats" splits into "", "api", "GetStats" and gives
                        // "getstats"; the route needs at least that many segments.
                        _Chart.AppendLine("import { " + _INTERFACE.INTERFACE_ROUTE.Split('/')[2].ToLower() + " } from '../service';");
                    }

                }
                else
                {
                    _Chart.AppendLine("import { " + _INTERFACE.INTERFACE_ROUTE.Split('/')[2].ToLower() + " } from '../service';");
                }
                _Chart.AppendLine("");
            }

            // Each parameter adds an optional field to ParamsProps. For OrgId and Year,
            // _PropsValue becomes "orgid, year" and _PropsDeclaration becomes "OrgId: orgid, Year:
            // year".
            if (_ChartSettingModel.ParamsDataList.Count > 0)
            {
                _Chart.AppendLine("type ParamsProps = {");
                foreach (var _ParamsDataModel in _ChartSettingModel.ParamsDataList)
                {
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + _ParamsDataModel.ChartParams.ToLower() + "?: " + _ParamsDataModel.DataFormat + ", // " + _ParamsDataModel.ParamsComment);
                    _PropsValue += (_PropsValue == "" ? "" : ", ") + _ParamsDataModel.ChartParams.ToLower();
                    _PropsDeclaration += (_PropsDeclaration == "" ? "" : ", ") + _ParamsDataModel.ChartParams + ": " + _ParamsDataModel.ChartParams.ToLower();
                }
                _Chart.AppendLine("}");
                _Chart.AppendLine("");
            }

            if (_ChartSettingModel.ChartConfigList.Count > 0)
            {
                // Only top-level (PID -1) height and width entries with a non-empty sub-value
                // change the size; e.g. 300 and '100%' give "height: 300, width:'100%'".
                if (_ChartSettingModel.ChartConfigList.Exists(o => o.CHARTCONFIG_PID == -1 && o.CHARTCONFIG_VALUE == "height" && !string.IsNullOrWhiteSpace(o.CHARTCONFIG_SUBVALUE)))
                {
                    ChartConfigSize = "height: " + _ChartSettingModel.ChartConfigList.Find(o => o.CHARTCONFIG_PID == -1 && o.CHARTCONFIG_VALUE == "height").CHARTCONFIG_SUBVALUE;
                }
                if (_ChartSettingModel.ChartConfigList.Exists(o => o.CHARTCONFIG_PID == -1 && o.CHARTCONFIG_VALUE == "width" && !string.IsNullOrWhiteSpace(o.CHARTCONFIG_SUBVALUE)))
                {
                    ChartConfigSize += ", width:" + _ChartSettingModel.ChartConfigList.Find(o => o.CHARTCONFIG_PID == -1 && o.CHARTCONFIG_VALUE == "width").CHARTCONFIG_SUBVALUE;
                }
            }
            // Only 1008, 1010 and 1011 write a component body here; the other listed types write
            // nothing in this switch.
            switch (ChartType)
            {
                case 1008:
                    // With no parameters the component takes no props, "() =>"; otherwise it
                    // takes, for example, "({ orgid, year }: ParamsProps) =>".
                    _Chart.AppendLine("const ChartColumn = (" + (_PropsValue == "" ? "" : "{ " + _PropsValue + " }: ParamsProps") + ") => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const { run: getColumnData, loading: dataLoading, data: ColumnData } = useRequest(async () => await " +
                            _INTERFACE.INTERFACE_ROUTE.Split('/')[2].ToLower() + "({");
                    // For an object-format interface, the arguments are wrapped as {
                    // searchParameter: { OrgId: orgid } }; otherwise they are passed flat as {
                    // OrgId: orgid }.
                    if (_INTERFACE.PARAMS_FORMAT == (short)INTERFACE.FormatEnum.对象)
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + " searchParameter: { " + _PropsDeclaration + " }");
                    }
                    else
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + _PropsDeclaration);
                    }
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}));");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "useEffect(() => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "getColumnData()");
                    // Lists the request function and every prop as effect dependencies, so the
                    // data is fetched again whenever a prop changes.
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}, [getColumnData, " + _PropsValue + "])");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const config = {");
                    // The chart gets an empty array while the request is loading, then the
                    // response's data field.
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "data: !dataLoading ? ColumnData?.data : [],");
                    // Writes every configured attribute from the root (PID -1) downward into the
                    // config object at indent depth 2.
                    GetChartAttribute(_Chart, 2, -1, _ChartSettingModel.ChartConfigList);
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "};");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "return (");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "<Card");
                    // The title is placed between double quotes as it is, with no escaping.
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "title=\"" + ChartTitle + "\"");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bordered={false}");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bodyStyle={{ " + ChartConfigSize + " }}>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "<Column {...config} />");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "</Card>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + ");");
                    _Chart.AppendLine("};");
                    _Chart.AppendLine("");
                    _Chart.AppendLine("export default ChartColumn;");
                    break;
                case 1010:
                    // Same layout as the column chart, with Pie-specific names and extra settings.
                    _Chart.AppendLine("const ChartPie = (" + (_PropsValue == "" ? "" : "{ " + _PropsValue + " }: ParamsProps") + ") => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const { run: getPieData, loading: dataLoading, data: PieData } = useRequest(async () => await " +
                             _INTERFACE.INTERFACE_ROUTE.Split('/')[2].ToLower() + "({");
                    if (_INTERFACE.PARAMS_FORMAT == (short)INTERFACE.FormatEnum.对象)
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + "searchParameter: { " + _PropsDeclaration + " }");
                    }
                    else
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + _PropsDeclaration);
                    }
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}));");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "useEffect(() => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "getPieData()");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}, [getPieData, " + _PropsValue + "])");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const config = {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "data: !dataLoading ? PieData?.data : [],");
                    GetChartAttribute(_Chart, 2, -1, _ChartSettingModel.ChartConfigList);
                    // The pie's selection and hover interactions are written after the configured
                    // attributes.
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "interactions: [");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "{");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "type: 'element-selected',");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "{");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "type: 'element-active',");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "],");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "};");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "return (");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "<Card");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "title=\"" + ChartTitle + "\"");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bordered={false}");
                    // The pie card also sets zero padding and a left padding of 20 before the
                    // configured size.
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bodyStyle={{ padding: 0, paddingLeft: 20, " + ChartConfigSize + " }}>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "<Pie {...config} />");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "</Card>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + ");");
                    _Chart.AppendLine("};");
                    _Chart.AppendLine("");
                    _Chart.AppendLine("export default ChartPie;");
                    break;
                case 1011:
                    _Chart.AppendLine("const ChartDualAxes = (" + (_PropsValue == "" ? "" : "{ " + _PropsValue + " }: ParamsProps") + ") => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const { run: getDualAxesData, loading: dataLoading, data: DualAxesData } = useRequest(async () => await " +
                            _INTERFACE.INTERFACE_ROUTE.Split('/')[2].ToLower() + "({");
                    if (_INTERFACE.PARAMS_FORMAT == (short)INTERFACE.FormatEnum.对象)
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + "searchParameter: { " + _PropsDeclaration + " }");
                    }
                    else
                    {
                        _Chart.AppendLine(CommonHelper.GetTabChar(2) + _PropsDeclaration);
                    }
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}));");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "useEffect(() => {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "getDualAxesData()");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "}, [getDualAxesData, " + _PropsValue + "])");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "const config = {");
                    // The same dataset is given once per axis; while loading, each axis gets an
                    // empty array.
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "data: !dataLoading ? [DualAxesData?.data, DualAxesData?.data] : [[],[]],");
                    GetChartAttribute(_Chart, 2, -1, _ChartSettingModel.ChartConfigList);
                    // The first axis is drawn as columns and the second as a line of width 2.
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "geometryOptions: [");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "{");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "geometry: 'column',");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "{");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "geometry: 'line',");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "lineStyle: {");
                    _Chart.AppendLine(CommonHelper.GetTabChar(5) + "lineWidth: 2,");
                    _Chart.AppendLine(CommonHelper.GetTabChar(4) + "}");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "},");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "],");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "};");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + "return (");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "<Card");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "title=\"" + ChartTitle + "\"");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bordered={false}");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "bodyStyle={{ " + ChartConfigSize + " }}>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(3) + "<DualAxes {...config} />");
                    _Chart.AppendLine(CommonHelper.GetTabChar(2) + "</Card>");
                    _Chart.AppendLine(CommonHelper.GetTabChar(1) + ");");
                    _Chart.AppendLine("};");
                    _Chart.AppendLine("");
                    _Chart.AppendLine("export default ChartDualAxes;");
                    break;
                case 1002:
                //折线图
                case 1009:
                    //折线图 + 散点图
                    break;
            }
        }

        /// <summary>
        /// 获取图表属性
        /// </summary>
        /// <param name="_Chart"></param>
        /// <param name="ChartConfigPid"></param>
        /// <param name="ChartConfigList"></param>
        public static void GetChartAttribute(StringBuilder _Chart, int TabCharIndex, int ChartConfigPid,
            List<CHARTCONFIGModel> ChartConfigList, int CurCount = 0)
        {
            // Only entries whose parent is ChartConfigPid are written at this level, in list
            // order; each nested level recurses on an entry's CHARTCONFIG_ID, which must not be
            // null.
            foreach (var chartconfigModel in ChartConfigList.FindAll(o => o.CHARTCONFIG_PID == ChartConfigPid))
            {
                //高度宽度已经外部定义
                if (ChartConfigPid == -1 && (chartconfigModel.CHARTCONFIG_VALUE == "height" || chartconfigModel.CHARTCONFIG_VALUE == "width"))
                {
                    continue;
                }
                // An entry with children becomes a nested object "value: { ... }, // name"; an
                // entry without children becomes a single property line.
                if (ChartConfigList.Exists(o => o.CHARTCONFIG_PID == chartconfigModel.CHARTCONFIG_ID))
                {
                    _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex) + chartconfigModel.CHARTCONFIG_VALUE + ": {");
                    // meta is keyed by field names, not by its own child entries. The x block is
                    // named by xField's sub-value and leaves out yFieldalias entries; then each y
                    // field gets its own block that leaves out xFieldalias entries.
                    if (chartconfigModel.CHARTCONFIG_VALUE == "meta")
                    {
                        if (ChartConfigList.Exists(o => o.CHARTCONFIG_VALUE == "xField") && ChartConfigList.Exists(o => o.CHARTCONFIG_PID == chartconfigModel.CHARTCONFIG_ID && o.CHARTCONFIG_VALUE != "yFieldalias"))
                        {
                            var _xFieldChartConfigModel = ChartConfigList.Find(o => o.CHARTCONFIG_VALUE == "xField");
                            _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex + 1) + _xFieldChartConfigModel.CHARTCONFIG_SUBVALUE + ": {");
                            // No CurCount is passed here, so an xFieldalias under meta takes the
                            // first alias.
                            GetChartAttribute(_Chart, TabCharIndex + 2, chartconfigModel.CHARTCONFIG_ID.Value, ChartConfigList.FindAll(o => o.CHARTCONFIG_VALUE != "yFieldalias"));
                            _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex + 1) + "}, // " + _xFieldChartConfigModel.CHARTCONFIG_NAME);
                        }
                        //支持配置双图表，如柱状图和折线图
                        if (ChartConfigList.Exists(o => o.CHARTCONFIG_VALUE == "yField") && ChartConfigList.Exists(o => o.CHARTCONFIG_PID == chartconfigModel.CHARTCONFIG_ID && o.CHARTCONFIG_VALUE != "xFieldalias"))
                        {
                            var _yFieldChartConfigModel = ChartConfigList.Find(o => o.CHARTCONFIG_VALUE == "yField");
                            _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex + 1) + "// " + _yFieldChartConfigModel.CHARTCONFIG_NAME);
                            // The yField sub-value is read as a bracketed list:
                            // "['sales','count']" gives the blocks sales and count.
                            foreach (var _SubValue in _yFieldChartConfigModel.CHARTCONFIG_SUBVALUE.Trim('[').Trim(']').Split(
                                new char[] { ',' }))
                            {
                                _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex + 1) + _SubValue.Trim().Trim('\'') + ": {");
                                // The current y index goes into the nested call, so the sales
                                // block uses alias 0 and count uses alias 1; the increment stays
                                // local to this call.
                                GetChartAttribute(_Chart, TabCharIndex + 2, chartconfigModel.CHARTCONFIG_ID.Value, ChartConfigList.FindAll(o => o.CHARTCONFIG_VALUE != "xFieldalias"), CurCount);
                                _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex + 1) + "},");
                                CurCount++;
                            }
                        }
                    }
                    else
                    {
                        GetChartAttribute(_Chart, TabCharIndex + 1, chartconfigModel.CHARTCONFIG_ID.Value, ChartConfigList);
                    }
                    _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex) + "}, // " + chartconfigModel.CHARTCONFIG_NAME);
                }
                else
                {
                    switch (chartconfigModel.CHARTCONFIG_VALUE)
                    {
                        case "xFieldalias":
                        case "yFieldalias":
                            // Aliases are a comma list indexed by CurCount; e.g. "'Sales','Count'"
                            // at index 1 writes "alias: 'Count',". The list needs at least
                            // CurCount+1 items.
                            _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex) + "alias: " + chartconfigModel.CHARTCONFIG_SUBVALUE.Split(',')[CurCount] + ",");
                            break;
                        default:
                            // The sub-value is written as it is stored, so string values must
                            // already contain their own quotes.
                            _Chart.AppendLine(CommonHelper.GetTabChar(TabCharIndex) + chartconfigModel.CHARTCONFIG_VALUE + ": " + chartconfigModel.CHARTCONFIG_SUBVALUE + ", // " + chartconfigModel.CHARTCONFIG_NAME);
                            break;

                    }
                }
            }
        }
    }
}

/*
 * Runs CHART's tree, dropdown, deletion, query and chart-code jobs against a live PostgreSQL
 * database through one Transaction per test instance. xUnit builds a new instance for each test,
 * so the constructor and Dispose both empty the chart, chart-config and interface tables, and no
 * test depends on rows left by another test or by an aborted run. Rows are inserted through the
 * positional helpers Chart and Interface, and Tree flattens a node collection to one string so
 * that a whole tree shape is compared in a single assertion.
 */
using Npgsql;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business.Models;
using SuperMap.RealEstate.FrameWork.Platform.Model;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Web.UI.WebControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CHART's jobs against the database of the CHART_DB setting; each test starts from empty tables
    /// and leaves them empty.
    /// </summary>
    public sealed class ChartTests : IDisposable
    {
        /// <summary>
        /// A parameterless batch of three deletes, sent in one command.
        /// </summary>
        private const string ClearTables = "DELETE FROM PLATFORM_FRAMEWORK.T_CHART; DELETE FROM PLATFORM_FRAMEWORK.T_CHARTCONFIG; DELETE FROM PLATFORM_FRAMEWORK.T_INTERFACE";

        /// <summary>
        /// Opened when the field is initialised, before the constructor's cleanup runs, and shared
        /// by every helper and CHART instance in the test.
        /// </summary>
        private readonly Transaction transaction = new Transaction();

        public ChartTests()
        {
            Sql(ClearTables);
        }

        public void Dispose()
        {
            // Clears the tables before the connection is disposed; Sql needs the open connection,
            // so this order cannot be swapped.
            Sql(ClearTables);
            transaction.Dispose();
        }

        /// <summary>
        /// Returns the ids joined by commas in id order; for example, rows 1, 2 and 3 give "1,2,3".
        /// With no rows string_agg yields NULL, which ExecuteScalar returns as DBNull.
        /// </summary>
        private const string ConfigIds = "SELECT string_agg(CHARTCONFIG_ID::text, ',' ORDER BY CHARTCONFIG_ID) FROM PLATFORM_FRAMEWORK.T_CHARTCONFIG";

        private object Sql(string sql, params object[] values)
        {
            using (var command = new NpgsqlCommand(sql, transaction.Connection))
            {
                for (var i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
                }
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The insert names no columns, so the arguments must follow the table's column order: id,
        /// parent, name, index, type and state.
        /// </summary>
        private void Chart(int id, int pid, string name, int index = 0, int type = 1008, short state = 1)
        {
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_CHART VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", id, pid, name, index, type, state);
        }

        private void Interface(string id, string pid, string name, INTERFACE.TypeEnum? type, string route, INTERFACE.FormatEnum? format)
        {
            // A null type or format is stored as 0 rather than NULL.
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_INTERFACE VALUES (@p0, @p1, @p2, @p3, @p4, @p5)", id, pid, name, (short)(type ?? 0), route, (short)(format ?? 0));
        }

        private static string Tree(TreeNodeCollection nodes)
        {
            // Writes each node's text, followed by its children in brackets when it has any, and
            // joins siblings with commas; for example, a root A with children B and C gives
            // "A[B,C]".
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.ChildNodes.Count > 0 ? "[" + Tree(n.ChildNodes) + "]" : "")));
        }

        private static CHARTCONFIGModel Config(int id, int pid, string value, string subValue, string name = "")
        {
            // Builds a config entry in memory only; nothing is written to the database.
            return new CHARTCONFIGModel { CHARTCONFIG_ID = id, CHARTCONFIG_PID = pid, CHARTCONFIG_VALUE = value, CHARTCONFIG_SUBVALUE = subValue, CHARTCONFIG_NAME = name };
        }

        [Fact]
        public void FillCollectionReadsMatchingChartsBack()
        {
            // Two charts of type 1010 and one of type 1008, so the type filter must drop chart 3.
            Chart(1, -1, "销售", 2, 1010, 1);
            Chart(2, 1, "占比", 3, 1010, 2);
            Chart(3, -1, "其他", 0, 1008, 1);
            var charts = new CHART(transaction).FillCollection("WHERE CHART_TYPE = @type ORDER BY CHART_ID", new Dictionary<string, object> { { "type", 1010 } });
            Assert.Equal(new[] { "1 -1 销售 2 1010 1", "2 1 占比 3 1010 2" },
                charts.Select(c => c.CHART_ID + " " + c.CHART_PID + " " + c.CHART_NAME + " " + c.CHART_INDEX + " " + c.CHART_TYPE + " " + c.CHART_STATE));
            // GetCount on an item returned by FillCollection counts the whole table (3 rows), so
            // each returned item must still hold a Transaction.
            Assert.Equal(3, charts[1].GetCount(""));
        }

        [Fact]
        public void DeleteRefusesParentAndRemovesLeafWithItsConfig()
        {
            Chart(1, -1, "root");
            Chart(2, 1, "leaf");
            // Config rows 1 and 2 belong to chart 2 and row 3 to chart 1; @p1 is reused for both
            // rows of chart 2.
            Sql("INSERT INTO PLATFORM_FRAMEWORK.T_CHARTCONFIG (CHARTCONFIG_ID, CHART_ID) VALUES (@p0, @p1), (@p2, @p1), (@p3, @p0)", 1, 2, 2, 3);
            var chart = new CHART(transaction);
            // Chart 1 still has child chart 2, so the delete must throw, and the next two asserts
            // show that nothing was removed: both charts and all three configs remain.
            Assert.Equal("存在子级图表，无法删除！", Assert.Throws<Exception>(() => chart.Delete(1)).Message);
            Assert.Equal(2, chart.GetCount(""));
            Assert.Equal("1,2,3", Sql(ConfigIds));
            // Deleting a leaf removes the chart and only its own configs, which leaves config 3 of
            // chart 1.
            chart.Delete(2);
            Assert.Equal(1, chart.FillCollection("").Single().CHART_ID);
            Assert.Equal("3", Sql(ConfigIds));
        }

        [Fact]
        public void BindingDropdownlistWalksTreeAndLeavesOutDisabledSubtree()
        {
            // CHART_INDEX orders siblings, so B (index 1) comes before A (index 2); B2 and B1
            // share index 5, and the expected list keeps them in id order.
            Chart(1, -1, "A", 2);
            Chart(2, -1, "B", 1);
            Chart(3, 2, "B2", 5);
            Chart(4, 2, "B1", 5);
            Chart(5, 1, "A1");
            Chart(6, 5, "A1a");
            var items = new List<ListItemEx>();
            // The third argument "5" leaves out chart 5 and its child 6, so A is listed without
            // children; Level counts depth from 0, and Value is the chart id.
            new CHART(transaction).BindingDropdownlist(items, "-1", "5");
            Assert.Equal(new[] { "0 B 2", "1 B2 3", "1 B1 4", "0 A 1" }, items.Select(i => i.Level + " " + i.Text + " " + i.Value));
        }

        [Fact]
        public void GetSubChartGivesDescendantsDepthFirst()
        {
            Chart(1, -1, "root");
            Chart(5, 1, "a");
            Chart(6, 1, "b");
            Chart(7, 5, "a1");
            // An unrelated root that must not appear among chart 1's descendants.
            Chart(8, -1, "other");
            var ids = "";
            new CHART(transaction).GetSubChart(ref ids, "1");
            // Depth-first order: 5, then its child 7, then sibling 6, joined without a trailing
            // comma.
            Assert.Equal("5,7,6", ids);
        }

        [Fact]
        public void BindingEnumTreeViewGroupsRootsByTypeAndFilters()
        {
            Chart(1, -1, "销售", 0, 1008);
            Chart(2, 1, "销售月报", 0, 1008);
            Chart(3, -1, "占比", 0, 1010);
            var chart = new CHART(transaction);
            var nodes = new TreeNodeCollection();
            chart.BindingEnumTreeView(nodes, "-1");
            // Five type nodes appear in a fixed order, including the type nodes that hold no
            // charts, and each root chart sits under the node for its CHART_TYPE.
            Assert.Equal("折线图,柱形图[销售[销售月报]],折线图 + 散点图,饼图[占比],双轴图", Tree(nodes));
            nodes.Clear();
            chart.BindingEnumTreeView(nodes, "-1", "月报");
            // A match on the child 销售月报 keeps its parent and type node and drops the type nodes
            // without matches.
            Assert.Equal("柱形图[销售[销售月报]]", Tree(nodes));
            nodes.Clear();
            chart.BindingEnumTreeView(nodes, "-1", "饼");
            // A match on a type node's own text keeps that node but none of its charts.
            Assert.Equal("饼图", Tree(nodes));
        }

        [Fact]
        public void TreeLinksCarryEncryptedValues()
        {
            Chart(1, -1, "销售", 0, 1008);
            var chart = new CHART(transaction);
            var nodes = new TreeNodeCollection();
            chart.BindingEnumTreeView(nodes, "-1", "销售", ShowTarget: true, NavigateUrl: "Edit.aspx");
            // Type nodes link by CHART_TYPE and chart nodes by CHART_ID, with each value passed
            // through ToEncrypt; a URL without a query string gets "?".
            Assert.Equal("Edit.aspx?CHART_TYPE=" + "1008".ToEncrypt(), nodes[0].NavigateUrl);
            Assert.Equal("Edit.aspx?CHART_ID=" + "1".ToEncrypt(), nodes[0].ChildNodes[0].NavigateUrl);
            nodes.Clear();
            chart.BindingTreeView(nodes, "-1", ShowTarget: true, NavigateUrl: "Edit.aspx?m=1");
            // A URL that already has a query string gets "&" instead.
            Assert.Equal("Edit.aspx?m=1&CHART_ID=" + "1".ToEncrypt(), nodes[0].NavigateUrl);
            nodes.Clear();
            chart.BindingTreeView(nodes, "-1", NavigateUrl: "Edit.aspx");
            // Without ShowTarget the link is javascript:void(0); whatever NavigateUrl is.
            Assert.Equal("javascript:void(0);", nodes[0].NavigateUrl);
        }

        [Fact]
        public void BindingTreeViewNestsAndKeepsAncestorsOfMatches()
        {
            Chart(1, -1, "root");
            Chart(2, 1, "A", 1);
            Chart(3, 1, "B", 0);
            Chart(4, 2, "A报表", 0);
            Chart(5, 3, "B1", 0);
            var chart = new CHART(transaction);
            var nodes = new TreeNodeCollection();
            chart.BindingTreeView(nodes, "1");
            // Starting from parent "1", chart 1 itself is not a node, and its children are sorted
            // by index, so B (0) comes before A (1).
            Assert.Equal("B[B1],A[A报表]", Tree(nodes));
            nodes.Clear();
            chart.BindingTreeView(nodes, "1", "报表");
            // A match keeps its ancestor A, and B's branch, which has no match, is dropped.
            Assert.Equal("A[A报表]", Tree(nodes));
        }

        [Fact]
        public void GetBindingDataSourceFiltersByTypeAndState()
        {
            Chart(1, -1, "a", 0, 1002, 1);
            Chart(2, -1, "b", 0, 1008, 2);
            Chart(3, -1, "c", 0, 1010, 2);
            var chart = new CHART(transaction);
            // Sorts by CHART_ID so the assertions do not depend on the row order the query
            // returns.
            Func<System.Data.DataTable, string> ids = table => string.Join(",", table.Select("", "CHART_ID").Select(r => r["CHART_ID"]));
            // The type list tolerates spaces and a trailing comma: " 1002 ,1008," selects charts 1
            // and 2.
            Assert.Equal("1,2", ids(chart.GetBindingDataSource(" 1002 ,1008,")));
            // An empty type list sets no type filter, and the quoted state '2' matches charts 2
            // and 3.
            Assert.Equal("2,3", ids(chart.GetBindingDataSource("", "'2'")));
            // The two filters combine, so types 1002 and 1008 with state 2 leave only chart 2.
            Assert.Equal("2", ids(chart.GetBindingDataSource("1002,1008", "2")));
            // With no arguments every chart is returned.
            Assert.Equal("1,2,3", ids(chart.GetBindingDataSource()));
        }

        [Theory]
        [InlineData(1008, "ChartColumn", "bodyStyle={{ height: 230 }}>")]
        [InlineData(1010, "ChartPie", "bodyStyle={{ padding: 0, paddingLeft: 20, height: 230 }}>")]
        [InlineData(1011, "ChartDualAxes", "bodyStyle={{ height: 230 }}>")]
        public void GetChartCodeWritesComponentOverInterface(int type, string component, string bodyStyle)
        {
            // The last segment of the route, GetYearData, becomes the lowercased service function
            // getyeardata.
            Interface("i1", null, "年度统计", null, "api/Stat/GetYearData", INTERFACE.FormatEnum.对象);
            var settings = new ChartSettingModel { InterfaceId = "i1" };
            settings.ParamsDataList.Add(new ParamsDataModel { ChartParams = "Year", DataFormat = "number", ParamsComment = "年份" });
            var code = new StringBuilder();
            // Each chart type gets its own component name; only the body style of type 1010
            // differs.
            CHART.GetChartCode(transaction, code, type, "统计", settings);
            var text = code.ToString();
            Assert.Contains("import { getyeardata } from '../service';", text);
            // Parameter Year becomes an optional, lowercased prop typed by DataFormat with its
            // comment, and the call sends it back under its original name, as in "searchParameter:
            // { Year: year }".
            Assert.Contains(string.Join(Environment.NewLine, "type ParamsProps = {", "\tyear?: number, // 年份", "}"), text);
            Assert.Contains("const " + component + " = ({ year }: ParamsProps) => {", text);
            Assert.Contains("await getyeardata({" + Environment.NewLine, text);
            Assert.Contains("searchParameter: { Year: year }" + Environment.NewLine, text);
            Assert.Contains("title=\"统计\"", text);
            Assert.Contains(bodyStyle, text);
            // The output ends with the default export and a single newline.
            Assert.EndsWith("export default " + component + ";" + Environment.NewLine, text);
        }

        [Fact]
        public void GetChartCodeTakesListChildAndConfiguredSize()
        {
            Interface("i1", null, "统计", INTERFACE.TypeEnum.列表, "api/Stat/Group", null);
            Interface("i2", "i1", "删除", null, "api/Stat/Delete", null);
            // i1 has type 列表, and the expected import shows that its child 获取列表数据 supplies the
            // service function getlist, not the parent's route or the other child.
            Interface("i3", "i1", "获取列表数据", null, "api/Stat/GetList", null);
            var settings = new ChartSettingModel { InterfaceId = "i1" };
            settings.ParamsDataList.Add(new ParamsDataModel { ChartParams = "Year", DataFormat = "number", ParamsComment = "年份" });
            settings.ChartConfigList.Add(Config(1, -1, "height", "300"));
            settings.ChartConfigList.Add(Config(2, -1, "width", "400"));
            var code = new StringBuilder();
            CHART.GetChartCode(transaction, code, 1008, "统计", settings);
            var text = code.ToString();
            Assert.Contains("import { getlist } from '../service';", text);
            // With that child the parameter is written straight into the call's object instead of
            // under searchParameter.
            Assert.Contains("await getlist({" + Environment.NewLine + "\t\tYear: year" + Environment.NewLine, text);
            // Top-level height and width configs replace the default body style.
            Assert.Contains("bodyStyle={{ height: 300, width:400 }}>", text);
        }

        [Fact]
        public void GetChartAttributeNestsEntriesAndMetaBlocks()
        {
            var configs = new List<CHARTCONFIGModel>
            {
                Config(1, -1, "height", "300"),
                Config(2, -1, "xField", "'year'", "X轴"),
                Config(3, -1, "yField", "['value', 'count']", "Y轴"),
                Config(4, -1, "label", null, "标签"),
                Config(5, 4, "position", "'middle'", "位置"),
                Config(6, -1, "meta", null, "元数据"),
                Config(7, 6, "xFieldalias", "'年份'"),
                Config(8, 6, "yFieldalias", "'数值','数量'"),
            };
            var code = new StringBuilder();
            // With depth 1 and parent -1, the output starts at one tab and takes the top-level
            // entries; height is not written out.
            CHART.GetChartAttribute(code, 1, -1, configs);
            // A child entry renders inside an object that closes with its parent's comment, and an
            // entry without a name gets no comment. Each meta child named <field>alias is expanded
            // per field: the quoted 'year' stays as the key, while the yField array pairs 'value'
            // and 'count' in order with the comma-separated aliases and puts the Y-axis comment
            // above them.
            Assert.Equal(string.Join(Environment.NewLine,
                "\txField: 'year', // X轴",
                "\tyField: ['value', 'count'], // Y轴",
                "\tlabel: {",
                "\t\tposition: 'middle', // 位置",
                "\t}, // 标签",
                "\tmeta: {",
                "\t\t'year': {",
                "\t\t\talias: '年份',",
                "\t\t}, // X轴",
                "\t\t// Y轴",
                "\t\tvalue: {",
                "\t\t\talias: '数值',",
                "\t\t},",
                "\t\tcount: {",
                "\t\t\talias: '数量',",
                "\t\t},",
                "\t}, // 元数据",
                ""), code.ToString());
        }
    }
}

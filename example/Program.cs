using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business.Models;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Web.UI.WebControls;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI.WebControls;

namespace Example
{
    /// <summary>
    /// Does a web page's part on the console: binds the chart tree and the dropdown of the database
    /// that CHART_DB names, and with an interface id, writes a column chart's code.
    /// Arguments: [name filter] [interface id].
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var transaction = new Transaction())
            {
                var chart = new CHART(transaction);
                var tree = new TreeView();
                chart.BindingEnumTreeView(tree.Nodes, "-1", args.Length > 0 ? args[0] : "");
                Print(tree.Nodes, 0);
                Console.WriteLine();
                var items = new List<ListItemEx>();
                chart.BindingDropdownlist(items, "-1");
                foreach (var item in items)
                {
                    Console.WriteLine(new string(' ', item.Level * 2) + item.Text);
                }
                if (args.Length > 1)
                {
                    var code = new StringBuilder();
                    CHART.GetChartCode(transaction, code, 1008, "Chart", new ChartSettingModel { InterfaceId = args[1] });
                    Console.WriteLine();
                    Console.Write(code);
                }
            }
        }

        private static void Print(TreeNodeCollection nodes, int depth)
        {
            foreach (TreeNode node in nodes)
            {
                Console.WriteLine(new string(' ', depth * 2) + node.Text + " (" + node.Value + ")");
                Print(node.ChildNodes, depth + 1);
            }
        }
    }
}

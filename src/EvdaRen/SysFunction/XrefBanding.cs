/*
 * Binds the external references of the working drawing by sending -XREF bind commands, starting at
 * each top-level reference and recursing into the references nested under it. Each nested name is
 * built from its parent chain joined with '|', so every command names a reference by its full
 * path.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace EvdaRen.SysFunction
{
    /// <summary>
    /// 外部参照绑定
    /// </summary>
    class XrefBanding
    {
        public static void DoBanding()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            XrefGraph xGraph = db.GetHostDwgXrefGraph(true);

            using (GraphNodeCollection gnc = new GraphNodeCollection())
            {
                // gnc keeps the graph's node order, so IndexOf can map a child node back to its
                // graph index during recursion.
                for (int i = 0; i < xGraph.NumNodes; i++)
                    gnc.Add(xGraph.GetXrefNode(i));

                // Starting at 1 skips node 0, the host drawing, and only non-nested nodes begin a
                // recursion.
                for (int i = 1; i < xGraph.NumNodes; i++)
                {
                    XrefGraphNode xrefGraphNode = xGraph.GetXrefNode(i);

                    if (!xrefGraphNode.IsNested)
                        getNestedNodes(xGraph, xrefGraphNode, gnc, string.Empty);
                }
            }
        }
        private static void getNestedNodes(XrefGraph xgraph, XrefGraphNode node, GraphNodeCollection nodes, string parent)
        {
            var doc = Core.Application.DocumentManager.MdiActiveDocument;
            string s = parent + node.Name;
            // Each line of the string answers one command-line prompt in turn, beginning with the
            // bind option B and the name s.
            string comStr = "-xref\nB\n" + s + "\n0,0\n1\n1\n0\n";
            BaseTools.CommandTool.SendCommand(doc,new string[] {comStr });
            for (int i = 0; i < node.NumOut; i++)
            {
                getNestedNodes(xgraph, xgraph.GetXrefNode(nodes.IndexOf(node.Out(i))), nodes, parent + node.Name + "|");
            }
        }
    }
}

/*
 * Writes the main window's content view tree to a Graphviz dot file in a folder under the user's
 * personal directory. AsGraphvizDotFile first walks the tree and gives each view a sequential id,
 * stored in both directions in two dictionaries. It then writes one labelled node per id and one
 * edge per parent–subview pair. Any exception is swallowed, so a failure leaves either no file or
 * a partly written one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppKit;

namespace ElneTia.Mac.DebuggingTools
{
    public class PrintViewHierarchy
    {
        Dictionary<NSView, int> _idsByNode = new Dictionary<NSView, int>();
        Dictionary<int, NSView> _nodesById = new Dictionary<int, NSView>();

        public void AsGraphvizDotFile()
        {
            try
            {
                var mainNode = NSApplication.SharedApplication.MainWindow.ContentView;

                var id = 0;

                // Pre-order walk: a view gets its id before its subviews, so the root is 0, its
                // first subview 1, and that subview's first subview 2.
                void Visit(NSView node)
                {
                    _idsByNode.Add(node, id);
                    _nodesById.Add(id, node);
                    id++;
                    foreach (var subNode in node.Subviews)
                    {
                        Visit(subNode);
                    }
                }

                Visit(mainNode);

                var now = DateTime.Now;

                var outputDirectory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "mac-view-hierarchy-visualizations");
                Directory.CreateDirectory(outputDirectory);

                // The file name is the local time down to milliseconds, so calls in different
                // milliseconds do not overwrite each other.
                using (var stream = new StreamWriter(File.Create(Path.Combine(outputDirectory,
                    $"{now:yyyy-MM-dd-HH-mm-fff}.dot"))))
                {
                    stream.WriteLine("digraph ViewHierarchy {");

                    for (var i = 0; i < id; i++)
                    {
                        // Each node is labelled with the view's runtime type name only.
                        stream.WriteLine($"{i} [label=\"{_nodesById[i].GetType().Name}\"];");
                    }

                    for (var i = 0; i < id; i++)
                    {
                        foreach (var subNode in _nodesById[i].Subviews)
                        {
                            // Every subview was visited in the walk, so its id lookup finds a key.
                            stream.WriteLine($"{_idsByNode[_nodesById[i]]} -> {_idsByNode[subNode]};");
                        }
                    }

                    stream.WriteLine("}");
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

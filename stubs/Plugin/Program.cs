// The browser plug-in's part, the start: creates and starts App, runs its dispatcher here and shows the tree after
// each operation. A shown item's text, typed, expands or collapses it; an empty line or the end of input closes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using TreeViewLoadOnDemand;

var app = new App();
var dispatcher = Deployment.Current.Dispatcher;
var open = true;
dispatcher.BeginInvoke(app.Start);
new Thread(() =>
{
    for (string line; !string.IsNullOrEmpty(line = Console.ReadLine());)
    {
        var text = line;
        dispatcher.BeginInvoke(() => Toggle(text));
    }
    dispatcher.BeginInvoke(() => open = false);
}) { IsBackground = true }.Start();
while (open)
{
    dispatcher.RunNext(Timeout.InfiniteTimeSpan);
    foreach (var (item, level) in open ? Shown(Tree().Items, 0) : [])
        Console.WriteLine(new string(' ', 2 * level) + (item.IsExpanded ? "- " : "+ ") + Text(item));
    Console.WriteLine();
}
app.Close();

RadTreeView Tree() => (RadTreeView)((FrameworkElement)app.RootVisual).FindName("treeView");

string Text(RadTreeViewItem item) => ((TextBlock)item.Header).Text;

IEnumerable<(RadTreeViewItem, int)> Shown(IEnumerable<RadTreeViewItem> items, int level) =>
    items.SelectMany(i => new[] { (i, level) }.Concat(i.IsExpanded ? Shown(i.Items, level + 1) : []));

void Toggle(string text)
{
    var item = Shown(Tree().Items, 0).Select(s => s.Item1).FirstOrDefault(i => Text(i) == text);
    if (item == null)
        Console.WriteLine($"No item \"{text}\" is shown.");
    else
        item.IsExpanded = !item.IsExpanded;
}

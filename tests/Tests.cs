/*
 * Starts the application, pumps the shared static dispatcher until a condition holds or five
 * seconds pass, and checks the root items, children loaded on demand two levels deep, and an
 * unhandled error reaching standard error as a browser script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using TreeViewLoadOnDemand;
using Xunit;

public class Tests
{
    private static RadTreeView Start()
    {
        var app = new App();
        app.Start();
        return (RadTreeView)((FrameworkElement)app.RootVisual).FindName("treeView");
    }

    private static void RunUntil(Func<bool> done)
    {
        // Each RunNext waits at most 100 ms, so the condition is re-checked often; on timeout the
        // final Assert fails rather than hanging.
        for (var end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end;)
            Deployment.Current.Dispatcher.RunNext(TimeSpan.FromMilliseconds(100));
        Assert.True(done());
    }

    private static void AssertChildren(int parent, IEnumerable<RadTreeViewItem> items) => Assert.Equal(
        new[] { "First", "Second", "Third", "Fourth" }.Select(o => o + " Child of " + parent), items.Select(i => ((TextBlock)i.Header).Text));

    [Fact]
    public void ShowsTheRootItems()
    {
        var tree = Start();
        RunUntil(() => tree.Items.Any());
        AssertChildren(0, tree.Items);
    }

    [Fact]
    public void LoadsChildrenOnDemand()
    {
        var tree = Start();
        RunUntil(() => tree.Items.Any());
        var second = tree.Items.ElementAt(1);
        // Expanding a childless item raises LoadOnDemand; RunUntil then pumps the dispatcher until
        // children appear.
        second.IsExpanded = true;
        RunUntil(() => second.Items.Any());
        AssertChildren(2, second.Items);
        var third = second.Items.ElementAt(2);
        third.IsExpanded = true;
        RunUntil(() => third.Items.Any());
        AssertChildren(23, third.Items);
    }

    [Fact]
    public void ReportsAnUnhandledErrorToTheBrowser()
    {
        var console = new StringWriter();
        Console.SetError(console);
        Start();
        Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("Broken"));
        // Waits for any text on the captured standard error, which is where HtmlWindow.Eval
        // writes.
        RunUntil(() => console.ToString() != "");
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application Broken", console.ToString());
    }
}

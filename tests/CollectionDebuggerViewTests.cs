/*
 * Checks that CollectionDebuggerView.Items builds a new array of the dictionary's entries on each
 * read, so writing into one result leaves the view unchanged.
 */
using System.Collections.Generic;
using Basic;
using Xunit;

public class CollectionDebuggerViewTests
{
    [Fact]
    public void ItemsIsACopyOfTheEntries()
    {
        Dictionary<string, int> tabs = new Dictionary<string, int> { { "Bag", 1 }, { "Shop", 2 } };
        CollectionDebuggerView<string, int> view = new CollectionDebuggerView<string, int>(tabs);

        KeyValuePair<string, int>[] items = view.Items;
        Assert.Equal(tabs, items);
        items[0] = new KeyValuePair<string, int>("Mail", 3);
        Assert.NotSame(items, view.Items);
        Assert.Equal(tabs, view.Items);
    }
}

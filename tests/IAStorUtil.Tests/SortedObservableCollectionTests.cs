/*
 * Checks that Sort on SortedObservableCollection reorders the items and tells listeners with a
 * single Reset event, and that it raises nothing for one item.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Xunit;

namespace IAStorUtil.Tests
{
    public class SortedObservableCollectionTests
    {
        [Fact]
        public void SortOrdersTheItemsWithOneResetAndASingleItemRaisesNone()
        {
            SortedObservableCollection<int> items = new SortedObservableCollection<int> { 3 };
            List<NotifyCollectionChangedAction> actions = new List<NotifyCollectionChangedAction>();
            items.CollectionChanged += (s, e) => actions.Add(e.Action);
            // With one item, Sort raises no event at all.
            items.Sort();
            Assert.Empty(actions);

            items.Add(1);
            items.Add(2);
            // Clearing the list drops the Add events, so only the events raised by Sort are
            // counted.
            actions.Clear();
            items.Sort();
            Assert.Equal(new[] { 1, 2, 3 }, items);
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }
    }
}

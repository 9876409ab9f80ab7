/*
 * Checks PoolGenerator with a plain class and a MonoBehaviour: building from a template or a
 * collection, handing items out, growing or reclaiming when full, taking items back and destroying
 * them on Clear.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PoolGeneratorTests
{
    class Item
    {
        public int id;
    }

    class Bullet : MonoBehaviour
    {
        public int damage;
    }

    [Fact]
    public void ItemsAreClonedHandedOutTakenBackAndDestroyedOnClear()
    {
        Bullet template = new GameObject("Bullet").AddComponent<Bullet>();
        template.damage = 7;
        PoolGenerator<Bullet> pool = new PoolGenerator<Bullet>();
        List<Bullet> built = new List<Bullet>();
        int generated = 0, collected = 0;
        pool.BuildEvent += built.Add;
        pool.GenerateEvent += b => generated++;
        pool.CollectEvent += b => collected++;
        // Build copies the template, so Template is a new Bullet and both built items carry damage
        // 7.
        Assert.True(pool.Build(template, 2));
        Bullet clonedTemplate = pool.Template;
        Assert.NotSame(template, clonedTemplate);
        Assert.Equal(2, built.Count);
        Assert.Equal(7, built[0].damage);

        Bullet first = pool.Generate();
        Bullet second = pool.Generate();
        Bullet third = pool.Generate();
        // The first two Generate calls hand out the built items in order; the third finds the pool
        // full and grows it from 2 to 4, leaving one unused.
        Assert.Equal(new[] { first, second }, built.GetRange(0, 2));
        Assert.Equal(4, pool.Capacity);
        Assert.Equal(1, pool.ResidueCount);
        Assert.Equal(3, generated);

        // A collected item is the next one handed out; CollectAll then takes back the three still
        // in use, so the handler counts 4 and all 4 are residue.
        Assert.True(pool.Collect(second));
        Assert.Same(second, pool.Generate());
        pool.CollectAll();
        Assert.Equal(4, pool.ResidueCount);
        Assert.Equal(4, collected);
        int used = 0;
        pool.Foreach((b, inUse) => { used += inUse ? 1 : 0; return false; });
        Assert.Equal(0, used);

        // Clear destroys the handed-out items and the cloned template, which then compare equal to
        // null, but not the caller's template.
        pool.Clear();
        Assert.True(first == null && third == null && clonedTemplate == null);
        Assert.True(template != null);
        Assert.Equal(0, pool.Capacity);
    }

    [Fact]
    public void BuildRefusesNullAndZeroCapacity()
    {
        PoolGenerator<Item> pool = new PoolGenerator<Item>();

        Assert.False(pool.Build(null, 2));
        Assert.False(pool.Build(new Item(), 0));
        Assert.Null(pool.Generate());
    }

    [Theory]
    [InlineData((int)PoolGrowMode.Multiple, 12)]
    [InlineData((int)PoolGrowMode.Add, 9)]
    [InlineData(4, 7)]
    public void AFullPoolGrowsByItsGrowMode(int growStep, int capacity)
    {
        PoolGenerator<Item> pool = new PoolGenerator<Item>();
        pool.growStep = growStep;
        pool.Build(new Item { id = 1 }, 3);

        HashSet<Item> items = new HashSet<Item>();
        // Seven items from a capacity of 3 force growth; the expected capacities trace as 3, 6, 12
        // for Multiple, 3, 6, 9 for Add and 3 + 4 = 7 for a step of 4, each item copying id 1.
        for (int i = 0; i < 7; i++)
            items.Add(pool.Generate());
        Assert.Equal(7, items.Count);
        Assert.Equal(capacity, pool.Capacity);
        Assert.All(items, item => Assert.Equal(1, item.id));
    }

    [Fact]
    public void ReclaimModeTakesBackEveryItemInTurn()
    {
        PoolGenerator<Item> pool = new PoolGenerator<Item>();
        pool.growStep = (int)PoolGrowMode.Stop;
        pool.Build(new Item(), 3);
        Item[] handedOut = { pool.Generate(), pool.Generate(), pool.Generate() };

        // With Stop the pool never grows: once all three are out, Generate takes them back in the
        // order they were handed out.
        Assert.Equal(handedOut, new[] { pool.Generate(), pool.Generate(), pool.Generate() });
        Assert.Equal(3, pool.Capacity);
    }

    [Fact]
    public void ACollectionBuildsFromItsOwnItemsAndAForeignObjectIsNotCollected()
    {
        Item a = new Item(), b = new Item();
        PoolGenerator<Item> list = new PoolGenerator<Item>();
        // A list supplies the pool's items directly, skipping null, and an object the pool never
        // handed out is not collected.
        Assert.True(list.Build(new List<Item> { null, a, b }));
        Assert.Same(a, list.Generate());
        Assert.Same(b, list.Generate());
        Assert.False(list.Collect(new Item()));

        PoolGenerator<Item> array = new PoolGenerator<Item>();
        // An array of only null is refused; an array of one item gives capacity 2, handing out
        // that item first and then a different one.
        Assert.False(array.Build(new Item[] { null }));
        Assert.True(array.Build(new[] { a }));
        Assert.Equal(2, array.Capacity);
        Assert.Same(a, array.Generate());
        Assert.NotSame(a, array.Generate());
    }

    [Fact]
    public void ClearLeavesATemplateItWasHandedWithoutCloning()
    {
        Bullet template = new GameObject("Bullet").AddComponent<Bullet>();
        PoolGenerator<Bullet> pool = new PoolGenerator<Bullet>();
        // Built with false, the pool keeps the given template, so Clear destroys the generated
        // item but leaves the template alive.
        pool.Build(template, 2, false);
        Bullet item = pool.Generate();

        pool.Clear();
        Assert.True(item == null);
        Assert.True(template != null);
    }
}

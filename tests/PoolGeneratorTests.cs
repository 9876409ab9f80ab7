using Xunit;

public class PoolGeneratorTests
{
    class Item
    {
        public int id;
    }

    [Fact]
    public void ReclaimModeTakesBackEveryItemInTurn()
    {
        PoolGenerator<Item> pool = new PoolGenerator<Item>();
        pool.growStep = (int)PoolGrowMode.Stop;
        pool.Build(new Item(), 3);
        Item[] handedOut = { pool.Generate(), pool.Generate(), pool.Generate() };

        Assert.Equal(handedOut, new[] { pool.Generate(), pool.Generate(), pool.Generate() });
        Assert.Equal(3, pool.Capacity);
    }
}

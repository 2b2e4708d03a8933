/// <summary>
/// Data holder: an array of item names, each with an enemy count.
/// </summary>
public class EnemyItemData
{
    public EnemyItem[] listEnemyItem;

    public class EnemyItem
    {
        public string item_name;
        public int numEnemy;
    }
}

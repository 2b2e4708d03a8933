/// <summary>
/// Data holder: an array of enemy entries with name, time, start path and count.
/// </summary>
public class LevelData
{
    public Enemy[] enemies;

    public class Enemy
    {
        public string enemy_name;
        public float time;
        public string pathStart;
        public string number;
    }
}

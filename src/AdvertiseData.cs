    /// <summary>
    /// Plain data record for an advertising option: id, name, cost, coverage, group and three float
    /// factors.
    /// </summary>
    public class AdvertiseData
    {
        public int id;
        public string name; //название
        public int cost; //стоимость
        public double coverage; // охват
        public byte group; // группа
        public float kpd;
        public float suck;
        public float luck;
    }

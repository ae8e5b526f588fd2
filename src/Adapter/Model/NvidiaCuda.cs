namespace JalsaVel.Adapter.Model
{
    /// <summary>
    /// A card-name fragment (lower case, no spaces) and its CUDA compute version.
    /// </summary>
    public class NvidiaCuda
    {
        public NvidiaCuda(string name, double version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }
        public double Version { get; }
    }
}

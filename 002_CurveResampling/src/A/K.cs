using System;

namespace A
{
    /// <summary>The plug-in's settings.</summary>
    public class K
    {
        private static readonly K Settings = new K();
        private readonly FeatureFlags flags = new FeatureFlags();

        public static K A() => Settings;

        public FeatureFlags g() => flags;

        /// <summary>Feature flags, read from the environment: a flag is on when its variable is 1.</summary>
        public class FeatureFlags
        {
            public bool B(string name) => Environment.GetEnvironmentVariable(name) == "1";
        }
    }
}

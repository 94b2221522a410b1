/*
 * Checks the static registry of databases by class name and key. GetDatabase without a key looks
 * up Default. Any unknown class name or key gives null rather than throwing. Because the registry
 * is static, each test registers under its own class name.
 */
using System.Collections.Generic;
using Taldario.Core;
using Xunit;

namespace Taldario.Tests
{
    public class HLinqDatabasesTests
    {
        [Fact]
        public void GetDatabaseByClassNameAndKey()
        {
            var main = new TestDatabase();
            var branch = new TestDatabase();
            HLinqDatabases.SetDatabase("HLinqDatabasesTests", new Dictionary<string, IHLinqDatabase> { { "Default", main }, { "Branch", branch } });

            Assert.Same(main, HLinqDatabases.GetDatabase("HLinqDatabasesTests"));
            Assert.Same(branch, HLinqDatabases.GetDatabase("HLinqDatabasesTests", "Branch"));
            // A registered class with an unknown key gives null, as does an unknown class name
            // with or without a key.
            Assert.Null(HLinqDatabases.GetDatabase("HLinqDatabasesTests", "Other"));
            Assert.Null(HLinqDatabases.GetDatabase("Unknown"));
            Assert.Null(HLinqDatabases.GetDatabase("Unknown", "Default"));
        }

        [Fact]
        public void ClassNameWithoutADefaultGivesNull()
        {
            HLinqDatabases.SetDatabase("NoDefault", new Dictionary<string, IHLinqDatabase> { { "Branch", new TestDatabase() } });

            // Branch is not used as a fallback when Default is missing.
            Assert.Null(HLinqDatabases.GetDatabase("NoDefault"));
        }
    }
}

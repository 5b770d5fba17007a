/*
 * Checks that NWCodeReflectionCacheManager, loaded with this test assembly's name, finds
 * IServerAPIHandler methods by their Code attribute: Get returns the class and method for a known
 * code and null for an unknown one.
 */
using System.Collections.Generic;
using BelleRia.Base;
using Xunit;

namespace BelleRia.Tests
{
    public class RegistryTests
    {
        public class OrderHandler : IServerAPIHandler
        {
            public int UserID { get; set; }

            [Code("Order.Query")]
            public string Query() { return "query"; }

            [Code("Order.Save")]
            public string Save() { return "save"; }

            public string NotCoded() { return "none"; }
        }

        [Fact]
        public void HandlersAreFoundByTheirCode()
        {
            // Load takes assembly names; passing this test assembly is what makes OrderHandler
            // visible to the static Get calls below.
            new NWCodeReflectionCacheManager().Load(new List<string> { typeof(RegistryTests).Assembly.GetName().Name });

            ServerAPIHandlerClassInfo query = NWCodeReflectionCacheManager.Get("Order.Query");
            ServerAPIHandlerClassInfo save = NWCodeReflectionCacheManager.Get("Order.Save");
            Assert.Equal(typeof(OrderHandler), query.ClassType);
            Assert.Equal("save", save.HandleMethod.Invoke(new OrderHandler(), null));
            Assert.Equal("Query", query.HandleMethod.Name);
            Assert.Null(NWCodeReflectionCacheManager.Get("Order.Unknown"));
        }
    }
}

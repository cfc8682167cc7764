/*
 * Checks that RegisterServices, given an assembly (here the test assembly), registers
 * implementations by interface. An interface marked [Singleton] yields one shared instance, and an
 * unmarked one yields a new instance per request.
 */
using Caliburn.Micro;
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Start
{
    public class AppBootstrapperTests
    {
        /// <summary>
        /// The attribute sits on the interface, not the class, and that alone decides the lifetime.
        /// </summary>
        [Singleton]
        public interface ISharedService
        {
        }

        public class SharedService : ISharedService
        {
        }

        public interface IPerRequestService
        {
        }

        public class PerRequestService : IPerRequestService
        {
        }

        [Fact]
        public void RegisterServices_SharesASingletonInterfaceAndGivesANewInstancePerRequestForAnother()
        {
            var container = new SimpleContainer();

            AppBootstrapper.RegisterServices(container, typeof(AppBootstrapperTests).Assembly);

            Assert.IsType<SharedService>(container.GetInstance<ISharedService>());
            Assert.Same(container.GetInstance<ISharedService>(), container.GetInstance<ISharedService>());
            Assert.IsType<PerRequestService>(container.GetInstance<IPerRequestService>());
            // Two requests for the unmarked interface must give distinct objects.
            Assert.NotSame(container.GetInstance<IPerRequestService>(), container.GetInstance<IPerRequestService>());
        }
    }
}

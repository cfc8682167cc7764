using AutoMapper;
using ElreRia.Services;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// The program's AutoMapper maps, which are static: registered once for the tests of the
    /// program settings collection, as the bootstrapper registers them once at start.
    /// </summary>
    public class ProgramMappings
    {
        public ProgramMappings()
        {
            Mapper.Reset();
            AutoMapperConfiguration.RegisterMappings();
        }
    }
}

using System.Data.Entity;
using ElreRia.Migrations;
using ElreRia.Services.Repository;

namespace ElreRia.Services
{
    /// <summary>
    /// Manager class which connects to the database and is responsible for the migration.
    /// </summary>
    public class ContextManager : BaseContextManager
    {
        /// <summary>
        /// initializes the database connection with the on defined by the
        /// connectionsting name in the App.config
        /// </summary>
        public ContextManager() : base("name=mResControllerDBConnectionString") { }

        /// <summary>
        /// overridden method of dbcontext for the model creation
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The initializer is registered during model creation, so the migration to the latest
            // schema applies to this context type before it is first used.
            base.OnModelCreating(modelBuilder);
            // Existing data is kept; pending migrations from DatabaseMigrations are applied up to
            // the newest one.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<ContextManager, DatabaseMigrations<ContextManager>>());
        }
    }
}

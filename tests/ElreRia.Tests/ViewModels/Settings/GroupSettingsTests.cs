/*
 * Checks that the group settings page stops allowing new groups once the repository holds five,
 * and that it announces BelowGroupLimit through PropertyChanged when it crosses that limit.
 */
using System.Collections.Generic;
using Caliburn.Micro;
using ElreRia.Model;
using ElreRia.Services.Factory.Interfaces;
using ElreRia.Services.Repository.Interfaces;
using ElreRia.Tests.Services;
using ElreRia.ViewModels;
using ElreRia.ViewModels.Interfaces;
using Xunit;

namespace ElreRia.Tests.ViewModels.Settings
{
    public class GroupSettingsTests
    {
        [Fact]
        public void AddingTheFifthGroup_TurnsAddingOff()
        {
            var repository = new FakeGroupRepository();
            // Four groups leave the page one below its limit.
            for (int i = 0; i < 4; i++)
                repository.AddEntity(new Group());
            var page = new GroupSettingsViewModel(new EventAggregator(), repository, new NoGroupViewModelFactory());
            var changed = new List<string>();
            // Recording every property name raised lets the test check that BelowGroupLimit was
            // announced as well as changed.
            page.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            Assert.True(page.BelowGroupLimit);

            // Adding the fifth group through the page saves it to the repository and reaches the
            // limit.
            page.AddNewEntity();

            Assert.Equal(5, repository.Entities.Count);
            Assert.False(page.BelowGroupLimit);
            Assert.Contains(nameof(GroupSettingsViewModel.BelowGroupLimit), changed);
        }

        /// <summary>
        /// Group view models hold WPF colours, which Mono can't load, so none is made.
        /// </summary>
        private class NoGroupViewModelFactory : IGroupViewModelFactory
        {
            public IGroupRepository EntityRepository => null;

            /// <summary>
            /// Both members return null. The test only reads the repository and the page's flags.
            /// </summary>
            public IGroupViewModel CreateViewModel(Group entity) => null;
        }
    }
}

/*
 * Checks that naming palette elements and template elements report their changes through the event
 * aggregator. Each test subscribes an EventRecorder to a fresh aggregator before acting, then
 * reads what it caught. The palette test wants one AddNamingElementEvent carrying the same element
 * with the chosen format as its value. The template test wants the edited value saved and
 * announced only when the element is editable.
 */
using System;
using Caliburn.Micro;
using ElreRia.Events;
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.ViewModels;
using Xunit;

namespace ElreRia.Tests.ViewModels.Naming
{
    /// <summary>
    /// The palette and template elements of the naming editors. The editors themselves hold WPF
    /// brushes, which Mono can't load; these are the parts that reach them through the aggregator.
    /// </summary>
    public class NamingTemplateTests
    {
        /// <summary>
        /// Each row names the palette element to build and the format string its Value must hold
        /// afterward. For Date and Time, the enum value set on the element has to come out as that
        /// string.
        /// </summary>
        [Theory]
        [InlineData("Date", "DDMMYYYY")]
        [InlineData("Time", "HHMM")]
        [InlineData("ClipStartTimecode", "HH_MM_SS")]
        public void AddedPaletteElement_ReachesTheNamingWithTheChosenFormat(string kind, string format)
        {
            var eventAggregator = new EventAggregator();
            var added = new EventRecorder<AddNamingElementEvent>(eventAggregator);
            // The element gets a fresh id and the folder naming kind, so the message can be
            // checked to carry this very object with its kind intact.
            var element = new NamingElement(NamingKind.FolderNaming) { NamingId = Guid.NewGuid() };
            NamingElementViewModel paletteElement;
            switch (kind)
            {
                case "Date":
                    paletteElement = new DateNamingElementViewModel(eventAggregator, element) { Date = Date.DDMMYYYY };
                    break;
                case "Time":
                    paletteElement = new TimeNamingElementViewModel(eventAggregator, element) { Time = Time.HHMM };
                    break;
                default:
                    // The clip start timecode element takes its format as a string, so the row's
                    // format is set on it directly.
                    paletteElement = new ClipStartTimecodeNamingElementViewModel(eventAggregator, element) { SelectedClipStartTimecode = format };
                    break;
            }

            paletteElement.AddNamingElement();

            // Single fails if AddNamingElement published nothing or published more than one event.
            var message = Assert.Single(added.Messages);
            Assert.Same(element, message.NamingElement);
            Assert.Equal(format, message.NamingElement.Value);
            Assert.Equal(NamingKind.FolderNaming, message.NamingElement.NamingKind);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void EditedTemplateText_IsSavedToTheElementOnlyWhenEditable(bool isEditable)
        {
            var eventAggregator = new EventAggregator();
            var updated = new EventRecorder<UpdatedTemplateElementEvent>(eventAggregator);
            var element = new ClipnamingElement { MetadataType = MetadataType.GenericLabel, MetadataValueType = MetadataValueType.FreeLabel, Value = "LABEL" };
            // The element's value and the display string both start as LABEL. The last argument
            // decides whether edits may change the element.
            var templateElement = new TemplateElementViewModel(eventAggregator, element, "LABEL", isEditable);

            // Setting the text updates what the view model shows whether or not it is editable, as
            // the next assert checks.
            templateElement.FriendlyStringValue = "CAM A";

            Assert.Equal("CAM A", templateElement.FriendlyStringValue);
            // A read-only element keeps LABEL and publishes no UpdatedTemplateElementEvent. An
            // editable one takes the new text and publishes exactly one.
            Assert.Equal(isEditable ? "CAM A" : "LABEL", element.Value);
            Assert.Equal(isEditable ? 1 : 0, updated.Messages.Count);
        }
    }
}

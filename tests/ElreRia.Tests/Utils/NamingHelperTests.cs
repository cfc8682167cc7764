/*
 * Checks how NamingHelper turns clip and folder namings into strings. Each test builds metadata
 * elements with Element, then passes them with a shared channel and a fake counter repository. It
 * compares the result text, including the %-marked placeholders that remain for later filling.
 * Further tests cover counter arithmetic with wrap-around, tape-name assembly from a channel, and
 * the digit limit chosen per metadata type. xUnit creates a new class instance for each test, so
 * SetCounter calls and channel edits made in one test do not reach another.
 */
using ElreRia.Model;
using ElreRia.Model.Interfaces;
using ElreRia.Tests.Services;
using ElreRia.Utils;
using Xunit;

namespace ElreRia.Tests.Utils
{
    public class NamingHelperTests
    {
        /// <summary>
        /// Fake repository seeded with SetCounter. The expected texts show the seeded count added
        /// to a counter element's start value.
        /// </summary>
        private readonly FakeChannelCounterRepository _counters = new FakeChannelCounterRepository();
        /// <summary>
        /// Name and RecordProfile.Name appear in the rendered clip names. TapeName is overwritten
        /// by the tape-name theory.
        /// </summary>
        private readonly Channel _channel = new Channel { Name = "CAM1", TapeName = "TAPE", RecordProfile = new RecordProfile { Name = "HD Profile" } };

        /// <summary>
        /// Builds any element type with every field NamingHelper reads. The defaults give a fixed,
        /// unnamed element with no separator and no key-value metadata, which is how the plain
        /// elements here are declared.
        /// </summary>
        private static TElement Element<TElement>(int index, MetadataType type, string value = null, MetadataValueType valueType = MetadataValueType.Fixed,
            string name = null, Separator separator = Separator.None, KeyValueMetadata keyValueMetadata = null) where TElement : BaseMetadataElement, new()
        {
            return new TElement { Index = index, MetadataType = type, Value = value, MetadataValueType = valueType, Name = name, Separator = separator, KeyValueMetadata = keyValueMetadata };
        }

        [Fact]
        public void ClipName_JoinsElementsInIndexOrder_WithCountersPlaceholdersAndCleanedChars()
        {
            // Start 5 with a three-digit limit plus the seeded count 7 renders as 12, well below
            // the 1000 wrap point.
            var take = new KeyValueMetadata { MetadataType = MetadataType.Take, MetadataValueType = MetadataValueType.Counter, Value = "5", ValueMaxChars = 3 };
            _counters.SetCounter(take, _channel, 7);
            var clipnaming = new Clipnaming();
            // Elements are added out of Index order. The expected text starts with the Cam
            // element, so rendering follows Index, not insertion order. The name Take and the
            // Hyphen separator give the prefix Take-.
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(3, MetadataType.Take, "5", MetadataValueType.Counter, "Take", Separator.Hyphen, take));
            // The value A/B comes out as A_B, so the slash is replaced. The name Cam and the
            // Underscore separator give the prefix Cam_.
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(0, MetadataType.Cam, "A/B", MetadataValueType.Fixed, "Cam", Separator.Underscore));
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(1, MetadataType.Separator, "_"));
            // The YYMMDD format becomes the date placeholder %X%yy%mm%DD%x, not today's date, so
            // the expected text does not depend on when the test runs.
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(2, MetadataType.Date, "YYMMDD"));
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(4, MetadataType.ChannelName));
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(5, MetadataType.RecordProfileName));
            // With no start timecode the format stays as a placeholder: each unit gets a % mark,
            // the underscores remain between them, and %T and %t enclose it.
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(6, MetadataType.ClipStartTimecode, "HH_MM_SS"));
            clipnaming.MetadataElements.Add(Element<ClipnamingElement>(7, MetadataType.GenericLabel, "LABEL", MetadataValueType.FreeLabel));

            // Without a target the record profile element renders as the label Record Profile
            // Name. With a target it becomes the channel's profile name, HD Profile.
            var preview = NamingHelper.GetStringFromNaming(clipnaming, _channel, _counters);
            var named = NamingHelper.GetStringFromNaming(clipnaming, _channel, _counters, new Target { Name = "MXF" });

            Assert.Equal("Cam_A_B_%X%yy%mm%DD%xTake-12CAM1Record Profile Name%T%HH_%MM_%SS%tLABEL", preview);
            Assert.Equal("Cam_A_B_%X%yy%mm%DD%xTake-12CAM1HD Profile%T%HH_%MM_%SS%tLABEL", named);
            // The human-readable form drops the %X, %x, %T and %t markers and the % before each
            // unit. The format letters stay, so %X%yy%mm%DD%x becomes yymmDD.
            Assert.Equal("Cam_A_B_yymmDDTake-12CAM1HD ProfileHH_MM_SSLABEL", NamingHelper.GetHumanReadableClipName(named));
        }

        [Fact]
        public void ClipName_WithoutNaming_IsEmpty()
        {
            // A null naming gives an empty string rather than null or an exception.
            Assert.Equal("", NamingHelper.GetStringFromNaming<ClipnamingElement>(null, _channel, _counters));
        }

        [Theory]
        [InlineData("HHMMSSFF", false, "news\\HD_MXF\\10203004")]
        [InlineData("HH.MM.SS.FF", false, "news\\HD_MXF\\10.20.30.04")]
        [InlineData("HH_MM_SS_FF", true, "news\\HD_MXF\\10_20_30_04")]
        [InlineData("HH-MM-SS", true, "news\\HD_MXF\\10-20-30")]
        [InlineData("HH.MM.SS", false, "news\\HD_MXF\\10.20.30")]
        public void FolderName_FillsAppendPathTierAndTargetNamesAndStartTimecodeDigits(string timecodeFormat, bool dropFrame, string expected)
        {
            // The result has the form path\tier_target\timecode. AppendPath takes the passed news,
            // CodecName takes the tier name HD, and WrapperName takes the target name MXF.
            var folderNaming = CreateFolderNaming(timecodeFormat);
            var target = new Target { Name = "MXF", Tier = new Tier { Name = "HD" } };
            // Rate 30 with the label 10:20:30:04, no date and frame position 0.
            var startTimecode = new MresTimecode(30, 10, 20, 30, 4, dropFrame, null, 0);

            Assert.Equal(expected, NamingHelper.GetStringFromFolderNaming(folderNaming, _channel, target, "news", _counters, startTimecode));
        }

        [Fact]
        public void FolderName_WithoutStartTimecode_KeepsTheTimecodePlaceholders()
        {
            var target = new Target { Name = "MXF", Tier = new Tier { Name = "HD" } };

            // Without a start timecode the folder keeps the same %T…%t placeholder form the clip
            // name keeps.
            Assert.Equal("news\\HD_MXF\\%T%HH.%MM.%SS%t",
                NamingHelper.GetStringFromFolderNaming(CreateFolderNaming("HH.MM.SS"), _channel, target, "news", _counters));
        }

        /// <summary>
        /// The result is (start + counter) mod 10^ValueMaxChars, without zero padding. For example,
        /// 5 + 997 = 1002 wraps to 2, and 98 + 2 = 100 wraps to 0 at two digits. A start that is
        /// not a number counts as 0, so 4 stays 4. A zero digit limit gives an empty string.
        /// </summary>
        [Theory]
        [InlineData("5", 997, 3, "2")]
        [InlineData("5", 4, 3, "9")]
        [InlineData("0", 0, 3, "0")]
        [InlineData("98", 2, 2, "0")]
        [InlineData("not a number", 4, 2, "4")]
        [InlineData("5", 1, 0, "")]
        public void CounterValue_AddsTheCounterAndWrapsAtItsDigitLimit(string startValue, int counter, int valueMaxChars, string expected)
        {
            var keyValueMetadata = new KeyValueMetadata { Value = startValue, ValueMaxChars = valueMaxChars };

            Assert.Equal(expected, NamingHelper.GetNextNumberValueForCounterMetadataElement(keyValueMetadata, counter));
        }

        [Theory]
        [InlineData("TAPE", false, true, "TAPE5")]
        [InlineData("TAPE", true, true, "5TAPE")]
        [InlineData("TAPE", false, false, "TAPE")]
        [InlineData("", false, false, "CAM1")]
        public void TapeName_PutsTheCounterElementOnTheChosenSide_AndFallsBackToTheChannelName(string tapeName, bool elementFirst, bool withCounter, string expected)
        {
            // Start 1 plus the seeded 4 renders as 5, the suffix or prefix the expected names
            // show.
            var reel = new KeyValueMetadata { MetadataType = MetadataType.UserCreated, MetadataValueType = MetadataValueType.Counter, Value = "1", ValueMaxChars = 2 };
            _counters.SetCounter(reel, _channel, 4);
            _channel.TapeName = tapeName;
            _channel.TapeNameElementFirst = elementFirst;
            // A separator element in place of the counter adds nothing, so TapeName stands alone.
            // An empty TapeName falls back to the channel name CAM1.
            _channel.TapeNameElement = withCounter ? reel : new KeyValueMetadata { MetadataType = MetadataType.Separator, Value = "_" };

            Assert.Equal(expected, NamingHelper.GetTapeNameToString(_channel, _counters));
        }

        /// <summary>
        /// Act counters get 4 digits and Scene counters 0. For UserCreated the value type decides:
        /// Counter gets 2 and FreeLabel gets 0. UserAssigned with Fixed gets 2.
        /// </summary>
        [Theory]
        [InlineData(MetadataType.Act, MetadataValueType.Counter, 4)]
        [InlineData(MetadataType.UserCreated, MetadataValueType.Counter, 2)]
        [InlineData(MetadataType.UserCreated, MetadataValueType.FreeLabel, 0)]
        [InlineData(MetadataType.UserAssigned, MetadataValueType.Fixed, 2)]
        [InlineData(MetadataType.Scene, MetadataValueType.Counter, 0)]
        public void ValueMaxChars_DependsOnTheMetadataTypeAndForUserEntriesOnTheValueType(MetadataType type, MetadataValueType valueType, int expected)
        {
            Assert.Equal(expected, NamingHelper.GetValueMaxChars(type, valueType));
        }

        /// <summary>
        /// Builds the folder pattern shared by both folder tests. Only the timecode format varies
        /// between them.
        /// </summary>
        private static FolderNaming CreateFolderNaming(string timecodeFormat)
        {
            var folderNaming = new FolderNaming();
            folderNaming.MetadataElements.Add(Element<FolderElement>(0, MetadataType.AppendPath));
            folderNaming.MetadataElements.Add(Element<FolderElement>(1, MetadataType.Separator, "\\"));
            folderNaming.MetadataElements.Add(Element<FolderElement>(2, MetadataType.CodecName));
            folderNaming.MetadataElements.Add(Element<FolderElement>(3, MetadataType.Separator, "_"));
            folderNaming.MetadataElements.Add(Element<FolderElement>(4, MetadataType.WrapperName));
            folderNaming.MetadataElements.Add(Element<FolderElement>(5, MetadataType.Separator, "\\"));
            folderNaming.MetadataElements.Add(Element<FolderElement>(6, MetadataType.ClipStartTimecode, timecodeFormat));
            return folderNaming;
        }
    }
}

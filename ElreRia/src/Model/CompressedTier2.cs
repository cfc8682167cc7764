/*
 * A Codec subclass that fixes the encoding kind to CompressedTier2 and the display name to
 * "Compressed Tier 2".
 */
namespace ElreRia.Model
{
    public class CompressedTier2 : Codec
    {
        public CompressedTier2() : base(ValvaVik.Media.MEncodingKind.EncodingKind_CompressedTier2, "Compressed Tier 2")
        {
            
        }
    }
}

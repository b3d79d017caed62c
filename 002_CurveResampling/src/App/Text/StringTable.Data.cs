// Blank placeholder data: the real strings are hidden and not shipped. EncodedBytes holds the
// 13003 bytes the getters read as zero bytes, except the two component ids (new GUIDs of this
// build, since the original ids are hidden too).
namespace App.Text {
internal partial class StringTable {
    static StringTable() {
        CachedStrings = new string[375];
        EncodedBytes = new byte[13003];
        // GetString5 is ResampleCurveComponent's id and GetString51 SliceMeshComponent's.
        System.Text.Encoding.ASCII.GetBytes("3ba35d6b-f4b9-4d1d-8362-c703e6548368").CopyTo(EncodedBytes, 133);
        System.Text.Encoding.ASCII.GetBytes("f4b489ee-c222-4e4f-88e6-743acfd64f91").CopyTo(EncodedBytes, 1343);
    }
}
}

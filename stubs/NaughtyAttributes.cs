// Replacement for the NaughtyAttributes inspector package, which NuGet does not serve: markers
// that only the Unity editor reads.
using System;

namespace NaughtyAttributes
{
    public class ReadOnlyAttribute : Attribute
    {
    }

    public class ShowAssetPreviewAttribute : Attribute
    {
        public ShowAssetPreviewAttribute(int width, int height)
        {
        }
    }
}

// Plain stand-in for the protection runtime of the shipped build, which cannot be had.
// It decodes nothing: a hidden text reads as its segment number in brackets, and each
// guard answers so that the method it guards runs.
namespace Native
{
    public static class ProcessMemory
    {
        public static string DecryptSegmentText(int offset)
        {
            return "[" + offset + "]";
        }

        public static bool TryDecryptSegment(int segment)
        {
            switch (segment)
            {
                case 84:
                case 96:
                case 396:
                case 404:
                case 412:
                case 416:
                case 420:
                    return true;
                default:
                    return false;
            }
        }
    }
}

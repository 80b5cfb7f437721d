/*
 * Byte-sequence search that MjpegDecoder uses to locate the JPEG marker and the multipart
 * boundary.
 */
namespace hs_client_camera.Decoder
{
    internal static class BytesExtensions
    {
        public static int Find(this byte[] buffer, byte[] search)
        {
            // Returns the first index of search in buffer, or -1. Example: searching
            // {1,0xFF,0xD8,3} for {0xFF,0xD8} gives slimit 2 and returns 1.
            for (int i = 0, slimit = buffer.Length - search.Length; i <= slimit; i++)
            {
                if (buffer[i] == search[0])
                {
                    int j;

                    for (j = 1; j < search.Length; j++)
                    {
                        if (buffer[i + j] != search[j])
                        {
                            break;
                        }
                    }

                    if (j == search.Length)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }
    }
}

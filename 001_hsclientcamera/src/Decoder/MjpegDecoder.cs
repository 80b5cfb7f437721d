/*
 * Decodes a multipart MJPEG stream from one long-lived response. The boundary comes from the
 * Content-Type header. The loop scans fixed-size chunks for the JPEG start marker, collects bytes
 * until the next boundary, and hands each completed image to ProcessFrame. It ends when isActive
 * is cleared or the stream ends, and ProcessStop runs in either case.
 */
using System;
using System.IO;
using System.Net;
using dalnetix.Security;

namespace hs_client_camera.Decoder
{
    public class MjpegDecoder : BaseDecoder
    {
        /// <summary>
        /// Passed to the base class only to select MinTimeout; this stream loop never sleeps.
        /// </summary>
        private const int DefaultInterval = 100;

        /// <summary>
        /// JPEG start-of-image marker; a frame begins at its first occurrence in the buffer.
        /// </summary>
        private static readonly byte[] JpegHeader = { 0xFF, 0xD8 };

        public MjpegDecoder(int id, Uri uri, ICredentials credentials = null, CertificatePolicy certificatePolicy = CertificatePolicy.Default, string fingerprint = null)
            : base(id, uri, credentials, certificatePolicy, fingerprint, DefaultInterval)
        {
        }

        protected override void OnGetResponse(IAsyncResult asyncResult)
        {
            try
            {
                this.finishedEvent.Reset();

                var request = ((CustomRequest)asyncResult.AsyncState).Request;

                using (var response = (HttpWebResponse)request.EndGetResponse(asyncResult))
                {
                    var boundary = FindBoundary(response.Headers["Content-Type"]);

                    using (var stream = response.GetResponseStream())
                    using (var reader = new BinaryReader(stream))
                    {
                        // BinaryReader.ReadBytes returns fewer bytes than requested only at end of
                        // stream, so an empty array below means the camera closed the stream.
                        var buffer = reader.ReadBytes(BufferSize);

                        using (var memoryStream = new MemoryStream(BufferSize))
                        {
                            while (this.isActive)
                            {
                                var index = buffer.Find(JpegHeader);

                                if (index != -1)
                                {
                                    // Everything from the marker to the end of the chunk belongs
                                    // to the current image.
                                    memoryStream.Write(buffer, index, buffer.Length - index);

                                    while (true)
                                    {
                                        buffer = reader.ReadBytes(BufferSize);

                                        if (buffer.Length == 0)
                                        {
                                            return;
                                        }

                                        var split = buffer.Find(boundary);

                                        // The bytes before the boundary complete the image. The
                                        // buffer is then shifted so that the boundary starts at
                                        // index 0 and is refilled with split new bytes at its end,
                                        // and the outer loop searches it for the next marker.
                                        // Example: with split 1000 in a 262144-byte chunk, 261144
                                        // bytes move down and 1000 more are read.
                                        if (split != -1)
                                        {
                                            memoryStream.Write(buffer, 0, split);

                                            this.ProcessFrame(memoryStream.ToArray());

                                            // Resets the stream for the next image while keeping
                                            // its capacity.
                                            memoryStream.SetLength(0);

                                            Array.Copy(buffer, split, buffer, 0, buffer.Length - split);

                                            var next = reader.ReadBytes(split);

                                            Array.Copy(next, 0, buffer, buffer.Length - split, next.Length);

                                            break;
                                        }

                                        // No boundary yet, so the whole chunk is image data.
                                        memoryStream.Write(buffer, 0, buffer.Length);
                                    }
                                }
                                else
                                {
                                    buffer = reader.ReadBytes(BufferSize);

                                    if (buffer.Length == 0)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                this.Retry(e);
            }
            catch (Exception e)
            {
                this.ProcessError(e, e.Message);
            }
            finally
            {
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Example: boundary="myframe" after the media type yields the bytes of --myframe, since
        /// multipart delimiters are the boundary prefixed by two hyphens. A null header yields an
        /// empty array, and a non-empty header without '=' throws.
        /// </summary>
        private static byte[] FindBoundary(string contentType)
        {
            if (contentType != null)
            {
                if (contentType != String.Empty && !contentType.Contains("="))
                {
                    throw new Exception("Invalid content-type header. The camera is likely not returning a proper MJPEG stream.");
                }

                var boundary = contentType.Split('=')[1].Replace("\"", "");

                return System.Text.Encoding.UTF8.GetBytes(boundary.StartsWith("--") ? boundary : "--" + boundary);
            }

            return new byte[0];
        }
    }
}

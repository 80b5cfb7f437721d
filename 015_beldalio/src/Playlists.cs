/*
 * Declares an empty Playlists class with only a parameterless constructor.
 */
namespace beldalio
{
    class Playlists
    {

        public Playlists()
        {
        }
    }
}

/*
 * Data holders for rooms and floors, where a room points to its floor by FloorID and a floor keeps
 * its sub-floors and rooms in lists that the constructor creates.
 */
using System.Collections.Generic;

namespace Selsatia.QC.Floorplan
{
    public class HS_Room : HS_Link
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int FloorID { get; set; }
    }

    public class HS_Floor
    {
        public int ID { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ID of the parent floor; QCProjectParser treats 0 as top level.
        /// </summary>
        public int FloorID { get; set; }
        public List<HS_Floor> Floors { get; set; }

        public List<HS_Room> Rooms { get; set; }

        public HS_Floor()
        {
            Floors = new List<HS_Floor>();
            Rooms = new List<HS_Room>();
        }
    }
}

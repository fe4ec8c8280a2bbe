/*
 * Models a building as a grid of Room objects, with floors stacked from index 0 upward and each
 * floor Width rooms wide. Floors are only ever added, through BuildFloors, which also grows
 * Height. GetRoom reads one cell, GetRooms flattens the grid, and Update passes the elapsed game
 * time to every room. The static and instance price helpers compute construction and extension
 * costs from Constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic
{
    public class House
    {
        /// <summary>
        /// The outer list holds floors indexed from 0 at the bottom; each inner list holds that
        /// floor's rooms.
        /// </summary>
        private readonly List<List<Room>> _rooms;
        public House(int width, int floors)
        {
            Width = width;
            Store = new Store();
            _rooms = new List<List<Room>>();
            BuildFloors(floors);
        }

        /// <summary>
        /// Appends floors above the existing ones; Width is fixed at construction, so every floor
        /// gets the same room count.
        /// </summary>
        public void BuildFloors(int floorCount)
        {
            Height += floorCount;
            for (int i = 0; i < floorCount; i++)
            {
                var floor = new List<Room>();
                _rooms.Add(floor);
                for (int j = 0; j < Width; j++)
                {
                    floor.Add(new Room());
                }
            }
        }

        public int Height { get; private set; }
        public Store Store { get; }
        public int Width { get; }

        /// <summary>
        /// Example: width 3 and height 2 give 3*10 + 1*5 + 3*2*3 = 53; because of height - 1, a
        /// one-floor house pays no floor price.
        /// </summary>
        public static decimal GetPrice(int width, int height)
        {
            return
                  width * Constants.GroundPrice
                + (height - 1) * Constants.FloorPrice
                + width * height * Constants.RoomPrice;
        }

        /// <summary>
        /// Only the added floors are charged: width 3 with 1 added floor costs 3*1*15 = 45.
        /// </summary>
        public decimal GetRebuildPrice(int addHeight)
        {
            return
                Width * addHeight * Constants.RebuildFloorPrice;
        }

        /// <summary>
        /// Floor and room indices are zero-based, and out-of-range values throw a MelranexException.
        /// </summary>
        public Room GetRoom(int roomNumber, int floor)
        {
            if (floor < 0 || floor >= _rooms.Count)
            {
                throw new MelranexException($"Запрошена комната на этаже {floor} имеется только {_rooms.Count} этажей");
            }
            var floorRooms = _rooms[floor];
            if (roomNumber < 0 || roomNumber >= floorRooms.Count)
            {
                throw new MelranexException($"Запрошена комната под номером {roomNumber} имеется только {floorRooms.Count} комнат на этаже");
            }

            return floorRooms[roomNumber];
        }

        /// <summary>
        /// Builds a new list on each call, floor 0 first and then left to right, so editing the
        /// returned list does not change the house.
        /// </summary>
        public List<Room> GetRooms()
        {
            return _rooms.SelectMany(r => r).ToList();
        }

        public void Update(float deltaTime)
        {
            GetRooms().ForEach(r => r.Update(deltaTime));
        }
    }
}

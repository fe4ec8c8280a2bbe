/*
 * Creates a room object for each room on each floor from floorIndexFrom up to, but not including,
 * house.Height. Every room is placed under the House object on a grid with cells 3.5 by 2.4 and
 * bound to house.GetRoom.
 */
using BusinessLogic;
using UnityEngine;

namespace Assets.Scripts
{
    public class HouseBuilder : MonoBehaviour
    {

        public GameObject RoomPrefab;

        public void BuildFloors(House house, int floorIndexFrom)
        {
            Transform spriteContainer = GameObject.Find("House").transform;

            var shiftX = 3.5f;
            var shiftY = 2.4f;

            // Instantiate is called with false for worldPositionStays, so each copy takes the
            // prefab's position as its local position. Setting that position to zero makes every
            // copy start at the container's origin. This changes the RoomPrefab object itself.
            RoomPrefab.transform.position = new Vector3();
            // Starting above zero builds only new floors: floorIndexFrom 2 with Height 4 builds
            // floors 2 and 3.
            for (int floorIndex = floorIndexFrom; floorIndex < house.Height; floorIndex++)
            {
                for (int roomIndex = 0; roomIndex < house.Width; roomIndex++)
                {
                    var room = Instantiate(RoomPrefab, spriteContainer, false);
                    // For example, room 2 on floor 1 is offset by (7, 2.4).
                    room.transform.Translate(new Vector3(shiftX * roomIndex, shiftY * floorIndex));
                    var roomVM = room.GetComponent<RoomVM>();
                    roomVM.Initialize(house.GetRoom(roomIndex, floorIndex));
                }

            }
        }
    }
}

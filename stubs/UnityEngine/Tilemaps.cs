// Stand-in for the Unity engine, which is not rebuilt: a tilemap as a grid of one-unit cells
// holding tiles.
using System.Collections.Generic;

namespace UnityEngine.Tilemaps
{
    public struct TileData
    {
        public Sprite sprite;
    }

    public class ITilemap { }

    public abstract class TileBase : Object
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
    }

    public class Tilemap : Component
    {
        private readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();

        public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out TileBase tile) ? tile : null;

        public void SetTile(Vector3Int position, TileBase tile) => tiles[position] = tile;

        /// <summary>
        /// Unlike Unity, which applies the tilemap's rotation, scale and grid cell size, this stub
        /// subtracts only the position.
        /// </summary>
        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            Vector3 local = worldPosition - transform.position;
            return new Vector3Int((int)System.Math.Floor(local.x), (int)System.Math.Floor(local.y), 0);
        }
    }
}

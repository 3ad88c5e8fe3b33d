/*
 * A tile that renders its assigned sprite at every position and also stores an AudioClip
 * reference.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class SoundTile : TileBase
{
    public Sprite sprite;
    public AudioClip clip;

    public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData)
    {
        tileData.sprite = sprite;
    }
}

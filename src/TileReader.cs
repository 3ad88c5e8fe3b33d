/*
 * Tracks which tile the object stands on and tells the GameManager's AudioManager which step
 * surface to use. Each frame, a short raycast on the Tilemap layer picks the current tilemap and
 * the tile under the object's position is read. Only when that tile differs from the last non-null
 * tile are the five surface arrays searched for a match.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileReader : MonoBehaviour
{
    public TileBase[] woodTiles;
    public TileBase[] grassTiles;
    public TileBase[] snowTiles;
    public TileBase[] dirtTiles;
    public TileBase[] sandTiles;

    public Tilemap tilemap;
    public TileBase tile;
    TileBase oldTile;
    public AudioManager audioMan;

    LayerMask mask;

    void Awake()
    {
  
    }
    void Start()
    {
        audioMan = GameObject.Find("GameManager").GetComponent<AudioManager>();
        tile = null;
        oldTile = null;
        mask = LayerMask.GetMask("Tilemap");
    }

    void Update()
    {
        // If nothing is hit, the previous tilemap is kept, so a tilemap must already be assigned
        // before the first lookup.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.forward, 1, mask);
        if (hit)
        {
            Tilemap newTilemap = hit.transform.GetComponent<Tilemap>();
            if (newTilemap != tilemap)
            {
                tilemap = newTilemap;

            }
        }
                
        tile = tilemap.GetTile(tilemap.WorldToCell(transform.position));

        // Empty cells leave oldTile unchanged, so stepping off a tile and back onto the same one
        // triggers no new surface change.
        if (tile != null && tile != oldTile)
        {
            GetSoundFromTile();
            oldTile = tile;
        }
    }

    void GetSoundFromTile()
    {
        // Wood
        for (int i = 0; i < woodTiles.Length; i++)
        {
            if (tile == woodTiles[i])
            {
                audioMan.ChangeStepSurface("wood");
            }
        }

        for (int i = 0; i < grassTiles.Length; i++)
        {
            if (tile == grassTiles[i])
            {
                audioMan.ChangeStepSurface("grass");
            }
        }

        for (int i = 0; i < snowTiles.Length; i++)
        {
            if (tile == snowTiles[i])
            {
                audioMan.ChangeStepSurface("snow");
            }
        }

        for (int i = 0; i < dirtTiles.Length; i++)
        {
            if (tile == dirtTiles[i])
            {
                audioMan.ChangeStepSurface("dirt");
            }
        }

        for (int i = 0; i < sandTiles.Length; i++)
        {
            if (tile == sandTiles[i])
            {
                audioMan.ChangeStepSurface("sand");
            }
        }
    }
}

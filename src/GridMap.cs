/*
 * Lets Unity save a two-dimensional int layout, which it can't serialize directly. Before saving,
 * the layout is flattened into an array and its first dimension is stored in rows; after loading,
 * the grid is rebuilt from the two.
 */
using UnityEngine;

[System.Serializable]
public class GridMap : ISerializationCallbackReceiver
{
    public int[,] mapLayout;

    [HideInInspector, SerializeField] private int[] flatMapLayout;
    [HideInInspector, SerializeField] private int rows;

    public void OnBeforeSerialize()
    {
        // A layout never assigned is saved with no rows.
        int width = mapLayout?.GetLength(0) ?? 0;
        int height = mapLayout?.GetLength(1) ?? 0;

        int totalLength = width * height;
        flatMapLayout = new int[totalLength];

        rows = width;

        for (int i = 0; i < totalLength; i++)
        {
            // Flat index i maps to [i % width, i / width], so the first index varies fastest: with
            // width 3, i = 4 reads [1, 1].
            flatMapLayout[i] = mapLayout[i % width, i / width];
        }
    }

    public void OnAfterDeserialize()
    {
        int totalLength = flatMapLayout.Length;
        // A zero row count, as saved for an unassigned layout, gives an empty 0 by 0 grid before
        // any division by rows.
        if (rows == 0)
        {
            mapLayout = new int[0, 0];
            return;
        }
        // The second dimension is recovered by division, which is exact because OnBeforeSerialize
        // writes rows × columns values.
        int columns = totalLength / rows;

        mapLayout = new int[rows, columns];

        for (var i = 0; i < totalLength; i++)
        {
            mapLayout[i % rows, i / rows] = flatMapLayout[i];
        }
    }
}

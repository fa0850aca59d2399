namespace PMNumDataPrep
{
    /// <summary>
    /// Number of selected nodes that define the layer planes
    /// </summary>
    public enum PM_SELECTED_NODES
    {
        /// <summary>
        /// Three nodes, the fewest points that fix a plane.
        /// </summary>
        TRIANGLE = 3
    }
}

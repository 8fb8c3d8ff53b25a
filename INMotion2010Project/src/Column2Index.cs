namespace INMotion2010Project
{
    /// <summary>
    /// Items of the plot dialog's component combo.
    /// </summary>
    public enum Column2Index
    {
        X = 0,
        Y = 1,
        Z = 2,
        Magnitude = 3
    }
}

namespace INMotion2010
{
    /// <summary>
    /// AllowZRotation element of a revolute or cylindrical joint. Those joints already turn about z,
    /// so the element is kept for the transcript and the model dump and adds no equation.
    /// </summary>
    public class CSMAllowZRotation : CSMElement
    {
    }
}

/// <summary>
/// The axis ParticleCircle keeps constant; the circle turns in the plane of the other two.
/// </summary>
public enum UpAxisType {
    XAXIS,
    YAXIS,
    ZAXIS
}

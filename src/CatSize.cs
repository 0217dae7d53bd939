/// <summary>
/// Four cat sizes, then Total, whose value 4 equals their count.
/// </summary>
public enum CatSize
{
    Kitten,
    Medium,
    Large,
    MaineCoon,
    Total
}

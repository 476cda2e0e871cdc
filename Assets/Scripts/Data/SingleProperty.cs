/// <summary>
/// One named property value that comes from equipment.
/// </summary>
public class SingleProperty
{
    public string singlePropertyName;
    public int singleEquipProperty;
}

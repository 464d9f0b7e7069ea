/// <summary>
/// Uses StalagnatDrabina unchanged and adds no members.
/// </summary>
public class StalagnatDrabina_1 : StalagnatDrabina
{
}

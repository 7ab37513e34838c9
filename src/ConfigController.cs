/// <summary>
/// Holds the single shared Config that prices, earnings and slot counts read.
/// </summary>
public class ConfigController
{
    public static Config Config = new Config();
}

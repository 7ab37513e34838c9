/// <summary>
/// Game state kept under fixed preference keys: flags that count as set only at 1, the current
/// plane index, a bought-plane count, and per-index coin and ruby prices under separate keys. A
/// price not yet saved falls back to the configured base price, so GetPrice(1) gives 500 before any
/// SetPrice. The base price is read even when a price is saved, so any index outside the configured
/// prices throws.
/// </summary>
public class Utils
{
    public static bool IsSpeedX2()
    {
        return CPlayerPrefs.GetInt("speed_x2", 0) == 1;
    }

    public static bool IsGuideDone()
    {
        return CPlayerPrefs.GetInt("guide_done", 0) == 1;
    }

    public static void SetGuideDone()
    {
        CPlayerPrefs.SetInt("guide_done", 1);
    }

    public static int GetCurrentPlaneIndex()
    {
        return CPlayerPrefs.GetInt("current_plane_index", 0);
    }

    public static int GetPrice(int index)
    {
        return CPlayerPrefs.GetInt("price_" + index, ConfigController.Config.planePrices[index]);
    }

    public static void SetPrice(int index, int price)
    {
        CPlayerPrefs.SetInt("price_" + index, price);
    }

    public static int GetPriceRuby(int index)
    {
        return CPlayerPrefs.GetInt("price_ruby_" + index, ConfigController.Config.planePrices[index]);
    }

    public static void SetPriceRuby(int index, int price)
    {
        CPlayerPrefs.SetInt("price_ruby_" + index, price);
    }

    public static int GetBuyedPlane()
    {
        return CPlayerPrefs.GetInt("buyed_plane", 0);
    }

    public static void SetBuyedPlane(int count)
    {
        CPlayerPrefs.SetInt("buyed_plane", count);
    }
}

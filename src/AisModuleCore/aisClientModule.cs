namespace AisModuleCore
{
    /// <summary>
    /// Базовый класс клиентских модулей, получаемых с сервера
    /// </summary>
    public abstract class aisClientModule : aisModule
    {
    }
}

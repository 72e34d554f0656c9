namespace AisModuleCore
{
    /// <summary>
    /// Базовый класс модулей приложения, регистрируемых координатором
    /// </summary>
    public abstract class aisModule
    {
    }
}

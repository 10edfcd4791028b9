using Newtonsoft.Json;

namespace IDComponent.Utility
{
    /// <summary>
    /// Turns a backup or restore request into the JSON text sent to the service in an
    /// ApplicationCommand; JsonConvert.DeserializeObject&lt;GlobalType.StructParams&gt; reads it back.
    /// </summary>
    public class CommandBuilder
    {
        private readonly GlobalType.StructParams m_Params;

        public CommandBuilder(GlobalType.StructParams structParams)
        {
            m_Params = structParams;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(m_Params);
        }
    }
}

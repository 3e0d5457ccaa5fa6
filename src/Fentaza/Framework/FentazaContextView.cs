using strange.extensions.context.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// The SDK's root object in a scene. Awake creates the context, which maps its bindings and
    /// launches (StartSignal). The root outlives scene loads, as the matchmaking flow needs.
    /// </summary>
    public class FentazaContextView : ContextView
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            context = new FentazaContext(this);
        }
    }
}

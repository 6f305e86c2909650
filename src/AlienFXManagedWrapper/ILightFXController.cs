// The wrapper's own interface over the AlienFX device library (LightFX.dll): the calls the game makes on a LightFXController.
namespace AlienFXManagedWrapper
{
    public interface ILightFXController
    {
        LFX_Result LFX_Initialize();
        LFX_Result LFX_Reset();
        LFX_Result LFX_Update();
        LFX_Result LFX_Light(LFX_Position locationMask, uint lightCol);
    }
}

/*
 * Lists the particle effect kinds the renderer chooses from; values are implicit, counting up from
 * None, so inserting a name shifts every later value.
 */
using Client.MirControls;
using Client.MirObjects;
using Color = System.Drawing.Color;
using C = ClientPackets;
using Client.MirSounds;

namespace Client.MirGraphics
{
    public enum ParticleType
    {
        /// <summary>
        /// None is zero, the value of any ParticleType field that was never set.
        /// </summary>
        None,
        Fog, //Normal Fog
        RedFog,
        RedFogEmber,  //Red Fog with Embers
        BlueFog, //Blue Fog
        YellowFog, //Yellow Fog
        WhiteEmber, //White Embers
        YellowEmber,
        Test,
        Blizzard, //Blizzard Particles
        BlizzardFrost,
        Bird, //Birds
        FogCloud, //Fog Clound
        FloatingFlower, //Floating Flower
        Sand, //Blowing Sand
        Snow, //Snow
        FlowersRain,
        Rain,
        Leaves,
        FireyLeaves,
        PurpleLeaves
    }
}

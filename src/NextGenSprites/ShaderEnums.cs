/*
 * Identifiers for sprite shader colour, texture, vector and feature slots. ShaderFeatureRuntime
 * repeats four ShaderFeature names, but numbering follows declaration order in each enum. So
 * Curvature is 3 in ShaderFeature but 0 in ShaderFeatureRuntime, and casting one enum's value to
 * the other picks a different member.
 */
namespace NextGenSprites
{
    public enum ShaderColor
    {
        Sprite,
        SpriteLayer1,
        SpriteLayer2,
        SpriteLayer3,
        Curvature,
        Emission,
        EmissionLayer2,
        EmissionLayer3,
        DissolveGlow
    }

    public enum ShaderFeature
    {
        SpriteMultiLayer,
        SpriteScrolling,
        SpriteStencil,
        Curvature,
        Reflection,
        Emission,
        EmissionPulse,
        Transmission,
        Dissolve,
        DoubleSided,
        PixelSnap,
        AutoScrolling,
        HueShift,
        RenderTexture
    }

    public enum ShaderFeatureRuntime
    {
        Curvature,
        Reflection,
        Emission,
        Dissolve
    }

    public enum ShaderTexture
    {
        Sprite,
        SpriteLayer1,
        SpriteLayer2,
        SpriteLayer3,
        StencilMask,
        Curvature,
        EmissionMask,
        Reflection,
        ReflectionMask,
        Transmission,
        Dissolve,
        Refraction,
        Flow,
        RenderTexture
    }

    public enum ShaderVector4
    {
        /// <summary>
        /// Only one four-component vector slot is defined.
        /// </summary>
        HSBC
    }
}

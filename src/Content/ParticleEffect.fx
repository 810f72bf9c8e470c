// Placeholder for the missing particle shader: it declares what ParticleSystem sets and draws
// each point sprite where it was born, with the texture as it is.
float4x4 View;
float4x4 Projection;
float CurrentTime;
float Duration;
float DurationRandomness;
float3 Gravity;
float EndVelocity;
float4 MinColor;
float4 MaxColor;
float2 RotateSpeed;
float2 StartSize;
float2 EndSize;
texture Texture;

sampler Sampler = sampler_state
{
    Texture = (Texture);
};

float4 ParticleVertexShader(float4 position : POSITION0, out float size : PSIZE0) : POSITION0
{
    size = StartSize.x;
    return mul(mul(position, View), Projection);
}

float4 ParticlePixelShader(float2 textureCoordinate : TEXCOORD0) : COLOR0
{
    return tex2D(Sampler, textureCoordinate);
}

technique Particles
{
    pass P0
    {
        VertexShader = compile vs_2_0 ParticleVertexShader();
        PixelShader = compile ps_2_0 ParticlePixelShader();
    }
}

// Placeholder for the missing distortion shader: it declares what the game sets and passes the
// scene through unchanged.
float2 ViewportSize;
float amplitude;

sampler TextureSampler : register(s0);

float4 PassThrough(float2 texCoord : TEXCOORD0) : COLOR0
{
    return tex2D(TextureSampler, texCoord);
}

technique Distort
{
    pass Pass0
    {
        PixelShader = compile ps_2_0 PassThrough();
    }
}

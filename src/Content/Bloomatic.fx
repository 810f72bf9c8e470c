// Placeholder for the missing bloom shader: it declares what the game sets and passes the scene
// through unchanged in both passes.
float mag;
float alpha;
bool hirange;
float pulse;

sampler TextureSampler : register(s0);

float4 PassThrough(float2 texCoord : TEXCOORD0) : COLOR0
{
    return tex2D(TextureSampler, texCoord);
}

technique Bloom
{
    pass Extract
    {
        PixelShader = compile ps_2_0 PassThrough();
    }
    pass Combine
    {
        PixelShader = compile ps_2_0 PassThrough();
    }
}

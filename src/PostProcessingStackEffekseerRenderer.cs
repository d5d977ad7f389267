/*
 * Registers two post-processing effects, one run before the stack and one after. Each is an empty
 * settings class tied by its PostProcess attribute to an empty renderer subclass, and the
 * rendering itself lives in the generic PostProcessingStackEffekseerRenderer base.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

class PostProcessingStackEffekseerRendererBeforeStack : PostProcessingStackEffekseerRenderer<PostProcessingStackEffekseerBeforeStackSettings>
{
}

class PostProcessingStackEffekseerRendererAfterStack : PostProcessingStackEffekseerRenderer<PostProcessingStackEffekseerAfterStackSettings>
{
}

[System.Serializable]
[PostProcess(typeof(PostProcessingStackEffekseerRendererAfterStack), PostProcessEvent.AfterStack, "Effekseer/RenderingAfterStack")]
public sealed class PostProcessingStackEffekseerAfterStackSettings : PostProcessEffectSettings
{
}

[System.Serializable]
[PostProcess(typeof(PostProcessingStackEffekseerRendererBeforeStack), PostProcessEvent.BeforeStack, "Effekseer/RenderingBeforeStack")]
public sealed class PostProcessingStackEffekseerBeforeStackSettings : PostProcessEffectSettings
{
}

/*
 * Outlines UI text by drawing four shadow copies at the diagonal offsets (+x,+y), (+x,-y), (-x,+y)
 * and (-x,-y) of effectDistance. When the Text uses best fit, the offset shrinks so the outline
 * stays in proportion to the size that was chosen.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/Effects/BestFit Outline", 15)]
    public class BestFitOutline : Shadow
    {
        protected BestFitOutline()
        {}

        public override void ModifyVertices(List<UIVertex> verts)
        {
            if (!IsActive())
                return;

            Text text = GetComponent<Text>();

            float bestFitValue = 1f;
            if (text && text.resizeTextForBestFit)
            {
                        // With resizeTextMaxSize 41 and a best-fit size of 20, the factor is 20 /
                        // 40 = 0.5, which halves the offset; without a Text or without best fit it
                        // stays 1.
                        bestFitValue = ((float) text.cachedTextGenerator.fontSizeUsedForBestFit) / (text.resizeTextMaxSize - 1);
            }


            var start = 0;
            var end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * bestFitValue, effectDistance.y * bestFitValue);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, effectDistance.x * bestFitValue, -effectDistance.y * bestFitValue);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * bestFitValue, effectDistance.y * bestFitValue);

            start = end;
            end = verts.Count;
            ApplyShadow(verts, effectColor, start, verts.Count, -effectDistance.x * bestFitValue, -effectDistance.y * bestFitValue);
        }
    }
}

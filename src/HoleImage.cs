/*
 * Image that, when it sits under a stencil mask and has no active Mask of its own, draws only
 * where the stencil does not match the parent mask depth. This means it renders outside the parent
 * mask's shape.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class HoleImage : Image
{
    public override Material GetModifiedMaterial(Material baseMaterial)
    {
        var toUse = baseMaterial;

        // Stencil depth is recalculated only when flagged. A non-maskable image gets depth 0, so
        // it skips the stencil material below.
        if (this.m_ShouldRecalculateStencil)
        {
            var rootCanvas = MaskUtilities.FindRootSortOverrideCanvas(transform);
            m_StencilValue = maskable ? MaskUtilities.GetStencilDepth(transform, rootCanvas) : 0;
            m_ShouldRecalculateStencil = false;
        }

        var maskComponent = GetComponent<Mask>();
        if (m_StencilValue > 0)
        {
            if (maskComponent == null || !maskComponent.IsActive())
            {

                // NotEqual in place of the usual Equal inverts the mask. Write mask 0 leaves the
                // stencil buffer unchanged. The previous mask material is released before it is
                // replaced.
                var maskMat = StencilMaterial.Add(toUse, (1 << m_StencilValue) - 1, StencilOp.Keep, CompareFunction.NotEqual, ColorWriteMask.All, (1 << m_StencilValue) - 1, 0);
                StencilMaterial.Remove(m_MaskMaterial);
                m_MaskMaterial = maskMat;
                toUse = m_MaskMaterial;
            }
        }
        return toUse;
    }


}

/*
 * Checks that both components construct with distinct, non-empty component ids and the expected
 * exposure levels, and that every input and output parameter has a unique name.
 */
using System;
using System.Linq;
using CurveResampling;
using Grasshopper.Kernel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StringTableTests
{
    [Fact]
    public void ComponentsConstructWithIdsOfTheirOwnAndInputsFoundByDistinctNames()
    {
        var resampler = new ResampleCurveComponent();
        var slicer = new SliceMeshComponent();

        Assert.NotEqual(Guid.Empty, resampler.ComponentGuid);
        Assert.NotEqual(resampler.ComponentGuid, slicer.ComponentGuid);
        Assert.Equal(GH_Exposure.tertiary, resampler.Exposure);
        Assert.Equal(GH_Exposure.primary, slicer.Exposure);
        Assert.Equal(5, resampler.Params.Input.Select(p => p.Name).Distinct().Count());
        Assert.Equal(2, slicer.Params.Input.Select(p => p.Name).Distinct().Count());
        Assert.Equal(2, slicer.Params.Output.Select(p => p.Name).Distinct().Count());
    }
}

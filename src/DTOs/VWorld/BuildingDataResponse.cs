/*
 * Binds building features to the generic spatial feature response types.
 */
using Newtonsoft.Json;

namespace Cynorex.Core.DTOs.VWorld
{
    public class BuildingDataResponse : SpatialDataResponse<BuildingFeature>
    {
    }

    public class BuildingFeature : SpatialFeature<BuildingProperties>
    {
	}
}

/*
 * Single-method contract for unassigning several clients from one area at once.
 */
namespace ServiceOrderCommon.Service.Services.Areas;

public interface IClientAreaService
{
    Task UnassignClientsAsync(int areaId, int[] clientIds);
}

using System.Linq;
using OblaVo.Bacchus.BusinessObjects.Training;

namespace QPulseWebServices.Core.EntityTranslators
{
    public class TrainingEventTemplateTranslator
    {
        /// <summary>
        /// Copies each course of the list into a contract, in list order.
        /// </summary>
        internal static QPulseWebServices.Contracts.Data.TrainingEventTemplate[] ObjectListToContractList(TrainingEventTemplatesList boList)
        {
            return boList.Select(bo => new QPulseWebServices.Contracts.Data.TrainingEventTemplate
            {
                ID = bo.ID,
                Name = bo.Name,
                Description = bo.Description
            }).ToArray();
        }
    }
}

/*
 * Maps an API annotation onto the local Annotation by plain assignment, with no conversion. After
 * each update the entity mirrors the item, id included. The kind is served under annotations.
 */
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V1;

namespace ElneTia.Client.Api.Adapters.V1
{
    public class AnnotationAdapter : ISyncAdapter<Annotation, AnnotationModel>
    {
        public string Resource => "annotations";

        public void Update(Annotation entity, AnnotationModel model)
        {
            entity.Id = model.Id;
            entity.MemberId = model.MemberId;
            entity.StartDate = model.StartDate;
            entity.EndDate = model.EndDate;
            entity.Title = model.Title;
            entity.Notes = model.Notes;
            entity.StyleIndex = model.StyleIndex;
        }
    }
}

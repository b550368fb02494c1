using System;
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Model.V1;

namespace ElneTia.Client.Api.Adapters.V1
{
    public class AnnotationAdapter : ISyncAdapter<Annotation, AnnotationModel>
    {
        /// <summary>
        /// The annotation kinds in palette order: the style index is the kind's place here.
        /// </summary>
        private static readonly string[] Kinds = { "Sick", "Injury", "Vacation", "Note" };

        public string Resource => "annotations";

        public void Update(Annotation entity, AnnotationModel model)
        {
            entity.Id = model.Id;
            entity.MemberId = model.MemberId;
            entity.StartDate = model.StartDate;
            entity.EndDate = model.EndDate;
            entity.Title = model.Title;
            entity.Notes = model.Notes;
            entity.StyleIndex = Math.Max(0, Array.IndexOf(Kinds, model.Kind));
        }
    }
}

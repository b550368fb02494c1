/*
 * Declares eleven model classes with no properties, so an instance carries nothing beyond its type
 * and identity.
 */
namespace ElneTia.Model
{
    public class AntManufacturerModel { }
    public class SimpleFilePointModel { }
    public class DeviceDetailModel { }
    public class DynamicContentModel { }
    public class IntervalModel { }
    public class TrainerModel { }
    public class WorkoutDataModel { }
    public class WorkoutPointModel { }
    public class JsonPackageModel { }
    public class JsonFullStoragePackageModel { }
    public class NoteUpdateModel { }
}

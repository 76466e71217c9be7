using AutomationApi.Navigator.Mapping;

namespace AutomationApi.Migration.V3.Navigator.Mapping {
    /// <summary>
    /// Resolves a type name by asking the newer mapping first and the older one only when that
    /// gives no type.
    /// </summary>
    class SimpleEvteroTypeNameMapping : ISceneTypeNameMapping {
        private readonly AutomationApi.V2.Mapping.SimpleMonosyneTypeNameMapping _v2Mapping = new AutomationApi.V2.Mapping.SimpleMonosyneTypeNameMapping();
        private readonly AutomationApi.V3.Mapping.SimpleMonosyneTypeNameMapping _v3Mapping = new AutomationApi.V3.Mapping.SimpleMonosyneTypeNameMapping();

        public string GetName(object source) {
            return SceneTypeConverter.ToString(GetSceneType(source));
        }

        private SceneType GetSceneType(object source) {
            var sceneType = _v3Mapping.GetSceneType(source);
            // SceneType.Undefined from the newer mapping is the signal to fall back, so an object known
            // to both mappings always gets the newer name.
            return sceneType == SceneType.Undefined ? _v2Mapping.GetSceneType(source) : sceneType;
        }
    }
}

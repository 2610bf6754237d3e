/*
 * Copies material lists between Catalog protobuf messages and Goose material records,
 * synchronously and without blobs. Reading a Catalog list, an unset key or name becomes null;
 * writing one, a field is set only when the Goose value is present.
 */
using Google.Protobuf.Collections;
using Goose = BranoTro.Evo.ConnectorRestLib.Goose;
using Catalog = BranoTro.EvoService.V1;

namespace BranoTro.Evo.Connector.Converters;

public static class MaterialsConverter
{
  public static Goose.V1_0_1.Material[] Convert(RepeatedField<Catalog.Material> protoMaterials)
  {
    var gooseMaterials = new Goose.V1_0_1.Material[protoMaterials.Count];
    
    for (int i=0;i<protoMaterials.Count;++i)
    {
      var m = protoMaterials[i];

      // Color is passed as read, with no presence check, while DataSource goes through
      // NullIfMissing.
      gooseMaterials[i] = new Goose.V1_0_1.Material(
        m.HasKey ? m.Key : null,
        m.HasName ? m.Name : null,
        m.Color,
        m.DataSource.NullIfMissing()
      );
    }

    return gooseMaterials;
  }

  public static Catalog.MaterialList Convert(Goose.V1_0_1.Material[] gooseMaterials)
  {
    var protoMaterialList = new Catalog.MaterialList();

    // One message per Goose material, in the same order; an empty array gives an empty list.
    for (int i = 0; i < gooseMaterials.Length; ++i)
    {
      var protoMaterial = new Catalog.Material();
      
      if (!Utilities.IsMissing(gooseMaterials[i].Key))
      {
        protoMaterial.Key = gooseMaterials[i].Key;
      }
      
      if (!Utilities.IsMissing(gooseMaterials[i].Name))
      {
        protoMaterial.Name = gooseMaterials[i].Name;
      }
      
      // Color is nullable, so only a present value is written.
      if (gooseMaterials[i].Color != null)
      {
        protoMaterial.Color = gooseMaterials[i].Color!.Value;
      }
      
      if (!Utilities.IsMissing(gooseMaterials[i].DataSource))
      {
        protoMaterial.DataSource = gooseMaterials[i].DataSource;
      }
      
      protoMaterialList.List.Add(protoMaterial);

    }

    return protoMaterialList;
  }
}

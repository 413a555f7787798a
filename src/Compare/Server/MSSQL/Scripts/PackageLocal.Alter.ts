##include PackageLocal.Drop.ts
##include PackageLocal.Create.ts

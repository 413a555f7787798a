##include Endpoint.Drop.ts
##include Endpoint.Create.ts
